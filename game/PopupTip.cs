/*
 * Shows a two-page help popup on the returner or blocker upgrade screen, chosen by isReturner.
 * Start converts the layout rects with Utils.Normalize, opens the popup only on the first visit,
 * and loads the page texts. OnGUI then draws either the current page, which advances or closes on
 * tap, or a HELP? button that reopens it at page one. showingMsg and msgNum carry this state
 * between frames.
 */
using System;
using UnityEngine;

[Serializable]
public class PopupTip : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public Rect msgBox;

	private Rect msgBoxNormalized;

	public Rect helpButtonBox;

	private Rect helpButtonBoxNorm;

	private string[] msgTxt;

	public Rect msgTxtBox;

	private Rect msgTxtBoxNormalized;

	private bool showingMsg;

	private bool isFirstLaunch;

	private bool hasEquipment;

	private int msgNum;

	private GameVars gameVars;

	/// <summary>
	/// Set in the inspector; it selects both the first-launch key and the page texts.
	/// </summary>
	public bool isReturner;

	public virtual void Start()
	{
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		msgBoxNormalized = Utils.Normalize(msgBox);
		helpButtonBoxNorm = Utils.Normalize(helpButtonBox);
		msgTxtBoxNormalized = Utils.Normalize(msgTxtBox);
		// Returner and blocker screens keep separate first-launch flags, so each shows its intro
		// once. The flag is set at once, so a crash before reading still marks the intro as seen.
		if (isReturner)
		{
			if (PlayerPrefs.GetInt("FIRST_UPGRADE_RETURNER_LAUNCH") == 0)
			{
				isFirstLaunch = true;
				PlayerPrefs.SetInt("FIRST_UPGRADE_RETURNER_LAUNCH", 1);
			}
		}
		else if (PlayerPrefs.GetInt("FIRST_UPGRADE_BLOCKER_LAUNCH") == 0)
		{
			isFirstLaunch = true;
			PlayerPrefs.SetInt("FIRST_UPGRADE_BLOCKER_LAUNCH", 1);
		}
		// Later visits start closed, so only the HELP? button is drawn.
		if (isFirstLaunch)
		{
			showingMsg = true;
		}
		else
		{
			showingMsg = false;
		}
		if (isReturner)
		{
			msgTxt = new string[2]
			{
				"WELCOME TO THE RETURNER UPGRADE SCREEN!\n\nHERE YOU CAN SIGN RETURNERS AND PURCHASE RETURNER EQUIPMENT. GET LOTS OF EQUIPMENT BECAUSE IT TRANSFERS TO ALL ACQUIRED PLAYERS, INCLUDING ME!",
				"\nPOWER: Improves your tackle breaking ability\n\nSPEED: Increases your speed\n\nAGILITY: Boosts your acceleration"
			};
		}
		else
		{
			msgTxt = new string[2]
			{
				"WELCOME TO THE BLOCKER UPGRADE SCREEN!\n\nHERE YOU CAN SIGN BLOCKING CREWS AND PURCHASE BLOCKER EQUIPMENT. PURCHASED EQUIPMENT TRANSFERS TO ALL SIGNED BLOCKING CREWS, SO LOAD UP!",
				"\nPOWER: Lengthens blocks and increases pancake blocks\n\nSIZE: Increases girth and strength of blockers"
			};
		}
		msgNum = 0;
		// Start needs a GameVars object in the scene, or the lookup fails.
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		// Text size follows screen width; e.g. 1080 px wide gives 0.04 × 1080 = 43.2, truncated to
		// 43. This changes the shared skin style.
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
				// Cleared first so that only a tap on page 0 reopens the popup.
				showingMsg = false;
				// Tapping the first message moves to the second; tapping the second closes the
				// popup.
				if (msgNum == 0)
				{
					msgNum = 1;
					showingMsg = true;
				}
			}
			// Drawn after the button, so the page is still shown on the frame it closes.
			GUI.Box(msgTxtBoxNormalized, msgTxt[msgNum], "msg_txt");
		}
		else if (GUI.Button(helpButtonBoxNorm, "HELP?", "tip_button"))
		{
			// Reopening always starts at the first page.
			msgNum = 0;
			showingMsg = true;
			GameObject.Find("MenuSounds").SendMessage("Play_select");
		}
	}
}
