/*
 * Draws one text box with an assigned GUI skin, sizing the skin's box font to the screen in Start
 * and drawing every GUI pass inside a pixel group computed once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LabelPlayer : MonoBehaviour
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
		// At 1280 pixels wide, 0.025 × 1280 gives a font size of 32, set on the box style inside
		// the assigned skin, so anything else drawing with that skin gets the same size.
		guiSkin.GetStyle("box").fontSize = (int)(0.025f * Screen.width);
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
