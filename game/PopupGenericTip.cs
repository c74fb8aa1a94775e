/*
 * Shows a sequence of tip messages one page at a time while showingMsg is set. Each click on the
 * message box plays a select sound and moves to the next string in msgTxt. A click on the last
 * string hides the popup.
 */
using System;
using UnityEngine;

[Serializable]
public class PopupGenericTip : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public string scene;

	public Rect msgBox;

	private Rect msgBoxNormalized;

	public string[] msgTxt;

	public Rect msgTxtBox;

	private Rect msgTxtBoxNormalized;

	public bool showingMsg;

	private bool hasEquipment;

	private int msgNum;

	private GameVars gameVars;

	public virtual void Start()
	{
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		msgBoxNormalized = Utils.Normalize(msgBox);
		msgTxtBoxNormalized = Utils.Normalize(msgTxtBox);
		showingMsg = false;
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		guiSkin.GetStyle("msg_txt").fontSize = (int)(0.04f * Screen.width);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.depth = -1;
		GUI.BeginGroup(areaNormalized);
		GUI.EndGroup();
		if (showingMsg)
		{
			if (GUI.Button(msgBoxNormalized, string.Empty, "box"))
			{
				GameObject.Find("MenuSounds").SendMessage("Play_select");
				// With three messages, clicks move msgNum from 0 to 1 to 2, and the third click
				// sets showingMsg false. The text box below still draws once in that frame.
				if (msgNum < msgTxt.Length - 1)
				{
					msgNum++;
					showingMsg = true;
				}
				else
				{
					showingMsg = false;
				}
			}
			GUI.Box(msgTxtBoxNormalized, msgTxt[msgNum], "msg_txt");
		}
	}
}
