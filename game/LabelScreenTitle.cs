/*
 * Draws a screen title box whose fonts scale with screen height, swaps a placeholder caption for
 * the player's team name, and starts the scene fade-in when the screen starts. Rectangles are
 * converted to pixels once in Start, and OnGUI reuses them.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LabelScreenTitle : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public string txt;

	public string style;

	public int depth;

	public bool isSubtitle;

	private GameVars gameVars;

	public virtual void Start()
	{
		areaNormalized = new Rect(area.x * Screen.width - area.width * 0.5f, area.y * Screen.height - area.height * 0.5f, area.width * Screen.width - area.width * 0.5f, area.height * Screen.height - area.height * 0.5f);
		boxNormalized = new Rect(box.x * Screen.width - box.width * 0.5f, box.y * Screen.height - box.height * 0.5f, box.width * Screen.width - box.width * 0.5f, box.height * Screen.height - box.height * 0.5f);
		guiSkin.GetStyle("box").fontSize = (int)(0.045f * Screen.height);
		if (isSubtitle)
		{
			guiSkin.GetStyle("subtitle").fontSize = (int)(0.017f * Screen.height);
		}
		// Requires an object named GameVars carrying a GameVars component in the scene.
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		if (txt == "YOUR TEAM")
		{
			txt = gameVars.player1Name;
		}
		GameObject.Find("SceneFader").SendMessage("FadeFromBlack");
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		// Lower depth values draw on top of higher ones.
		GUI.depth = depth;
		GUI.BeginGroup(areaNormalized);
		// A null or empty style falls back to the skin's default box style.
		if (style != null && style != string.Empty)
		{
			GUI.Box(boxNormalized, txt, style);
		}
		else
		{
			GUI.Box(boxNormalized, txt);
		}
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
