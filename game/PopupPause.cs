/*
 * Draws the pause dialog, whose two buttons act on the scene's GameController. Start converts the
 * rects and detects tutorial mode from the presence of a TutorialMessage object.
 */
using System;
using UnityEngine;

[Serializable]
public class PopupPause : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public string txt;

	public Rect button1;

	private Rect button1Normalized;

	public string button1Txt;

	public Rect button2;

	private Rect button2Normalized;

	public string button2Txt;

	private GameController gameController;

	private bool isTutorialSteps;

	public virtual void Start()
	{
		gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		button1Normalized = Utils.Normalize(button1);
		button2Normalized = Utils.Normalize(button2);
		if (GameObject.Find("TutorialMessage") != null)
		{
			isTutorialSteps = true;
		}
		// In tutorial mode the first button is relabeled QUIT and ends the tutorial steps instead
		// of forfeiting the game.
		if (isTutorialSteps)
		{
			button1Txt = "QUIT";
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		// Depth -100 keeps this dialog above the other popups here, which use -6 and -1.
		GUI.depth = -100;
		GUI.BeginGroup(areaNormalized);
		GUI.Box(boxNormalized, txt);
		if (GUI.Button(button1Normalized, button1Txt))
		{
			if (isTutorialSteps)
			{
				gameController.QuitTutorialSteps();
			}
			else
			{
				gameController.ForfeitGame();
			}
		}
		if (GUI.Button(button2Normalized, button2Txt))
		{
			gameController.Pause();
		}
		GUI.EndGroup();
	}
}
