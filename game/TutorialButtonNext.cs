/*
 * Drives the tutorial's Next button; Start marks round completion on stage 0. The button appears
 * only after more than five seconds have passed since the component started or since the last
 * click. Each click plays a sound, advances the tutorial through GameController, and sets
 * gameVars.currentMessage to pick the message TutorialMessageThin shows. Once introStep is past 3
 * after advancing, the click fades the screen and loads the Matchup scene with a dummy stage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialButtonNext : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect textBox;
	private Rect textBoxNormalized;
	public string text;
	private GameController gameController;
	private GameVars gameVars;
	private float secondsPassed;
	private bool goingToScrimMatchup;
	
	public TutorialButtonNext() {}
	
	public void Start ()
	{
		this.areaNormalized = Utils.Normalize(area);
		
		this.textBoxNormalized = Utils.Normalize(textBox);
			
		GameObject gameVarsObject = GameObject.Find("GameVars");
		gameVars = (GameVars)gameVarsObject.GetComponent(typeof(GameVars));
		gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));
		
		if(gameVars.currentStage.num == 0)
			gameVars.currentStage.CompleteRound(true, false);
	}
	
	public void Update () 
	{ 
		secondsPassed += Time.deltaTime; 
	}
	
	public void OnGUI ()
	{
		GUI.skin = guiSkin;
		//group determines the drawing parameters. We can just adjust the source
		GUI.BeginGroup(areaNormalized);
		string buttonTxt = null;
		
		
		// After step 2 the button is drawn with no label.
		if(gameVars.introStep > 2)
		{
			buttonTxt = string.Empty;
		}
		else
		{
			buttonTxt = text;
		}
		
		if(!(secondsPassed <= 5.0f) && GUI.Button(textBoxNormalized, buttonTxt)) OnClick();
		
		GUI.EndGroup();
	}
	
	private void OnClick()
	{
		GameObject menuSounds = GameObject.Find("MenuSounds");
		menuSounds.SendMessage("Play_select");
		
		gameController.NextTutorialStep();
		
		if(gameVars.introStep > 3)
		{
			StartCoroutine(GoToScrimMatchup());
		}
		else if(gameVars.introStep == 1)
		{
			gameVars.currentMessage = 2;
		}
		else if(gameVars.introStep == 2)
		{
			gameVars.currentMessage = 6;
		}
		else if(gameVars.introStep == 3)
		{
			gameVars.currentMessage = 7;
		}
		
		// Resetting the timer hides the button for another five seconds, so rapid clicks cannot
		// skip several steps.
		secondsPassed = 0;
	}
	
	private IEnumerator GoToScrimMatchup()
	{
		// Guard so that clicks during the fade start only one scene load.
		if(goingToScrimMatchup)
			yield break;
			
		this.goingToScrimMatchup = true;
		
		GameObject sceneFaderObject = GameObject.Find("SceneFader");
		sceneFaderObject.SendMessage("FadeToBlack");
		yield return new WaitForSeconds(0.254f);
		
		gameVars.currentStage = gameVars.GetDummyStage();
		
		Application.LoadLevel("Matchup");
	}
}
