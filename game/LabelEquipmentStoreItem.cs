/*
 * Draws one text box inside a group using an assigned GUI skin. Start converts both rectangles
 * from screen fractions to pixels once, and OnGUI draws with those cached values, so later changes
 * to the screen size or to the public rectangles are not picked up.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LabelEquipmentStoreItem : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public string txt;

	public virtual void Start()
	{
		areaNormalized = new Rect(area.x * Screen.width - area.width * 0.5f, area.y * Screen.height - area.height * 0.5f, area.width * Screen.width - area.width * 0.5f, area.height * Screen.height - area.height * 0.5f);
		boxNormalized = new Rect(box.x * Screen.width - box.width * 0.5f, box.y * Screen.height - box.height * 0.5f, box.width * Screen.width - box.width * 0.5f, box.height * Screen.height - box.height * 0.5f);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.depth = 0;
		GUI.BeginGroup(areaNormalized);
		GUI.Box(boxNormalized, txt);
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
