/*
 * Draws a scrollable list of stages, one row per stage, and starts the chosen stage with a fade.
 * SetStages turns the stage list into a typed array and precomputes one box rect and one button
 * rect per row. OnGUI then draws inside the area and box rects that Start prepared, reading the
 * stage array and both rect lists by the same index. OnGUI reads stages.Length without a null
 * check, so SetStages has to have run before the first OnGUI. A click on an unlocked row starts
 * GoToGame, which stores the stage in GameVars and, after a short delay, loads the Game scene for
 * the tutorial or the Matchup scene for anything else.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisplayStages : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	
	//note: for all x, y corners of rects below, 0, 0 is the upper-left corner of the display
	
	//images
	public Texture prizeIcon;
	public Texture checkmarkIcon;
	public Texture footballIcon;
	public Texture learnIcon;
	public Texture lockedIcon;
	public Texture bracketIcon;
	
	public int rowMargin ;
	public Rect box;
	private Rect boxNormalized;
	public string txt ;
	private Stage[] stages;
	/// <summary>
	/// Parallel to stages: entry i is the Rect for row i, built once in SetStages and cast back to
	/// Rect in OnGUI.
	/// </summary>
	private UnityScript.Lang.Array stageBoxesNormalized ;
	private UnityScript.Lang.Array stageButtonsNormalized ;

	public Rect stageBox;
	public Rect stageButton;
	private Vector2 scrollPosition ;
	private GameVars gameVars;

	public DisplayStages () 
	{
		scrollPosition = Vector2.zero ;
	}

	public virtual void  Start () //gets called when the scene loads exactly once
	{
		GameObject gmvarsGo = GameObject.Find("GameVars");
		gameVars = (GameVars) gmvarsGo.GetComponent(typeof(GameVars));
		
		areaNormalized = Utils.Normalize (area);
		boxNormalized = Utils.Normalize (box);
		// Starts the list scrolled down by 100 px.
		scrollPosition = new Vector2 (0.0f, 100.0f);
	}
	
	public virtual void  Update () //gets called once per frame
	{
	}

	public virtual void  OnGUI () 
	{
		GUI.skin = guiSkin;
		
		scrollPosition = GUI.BeginScrollView (areaNormalized, scrollPosition, boxNormalized);
		
		GUI.Box (new Rect (boxNormalized), txt);
		
		for (var i = 0; i < stages.Length; i++) 
		{
			var stage = stages[i];
			var stageBoxN = (Rect) stageBoxesNormalized[i];
			
			string currentRoundName = string.Empty;
			string enemyName = string.Empty;
			string yourName = string.Empty;
			
			if(!stage.isTutorial)
			{
				// The preview appears only after round 1. Round r shows the opponent at index r-1,
				// so round 2 shows enemyNames[1].
				if(stage.currentRound > 1)
				{
					currentRoundName = stage.GetCurrentRoundDisplayName();
					enemyName = (string) stage.enemyNames[stage.currentRound-1];
					yourName = gameVars.player1Name;
				}
			}
			
			//title box
			GUI.Box (new Rect (stageBoxN), stage.name);
			
			//prize box
			if(stage.prize > 0)
			{
				GUI.Box (new Rect (stageBoxN), new GUIContent("$" + stage.prize.ToString("n0"), prizeIcon), "Prize");
			}
			
			//round preview box
			if(currentRoundName != string.Empty)
			{
				GUI.Box (new Rect (stageBoxN), new GUIContent(string.Empty, bracketIcon), "RoundImg");
				GUI.Box (new Rect (stageBoxN), currentRoundName, "RoundName");
				GUI.Box (new Rect (stageBoxN), yourName, "YourName");
				GUI.Box (new Rect (stageBoxN), enemyName, "EnemyName");
			}
			
			//button
			var stageButtonN = (Rect) stageButtonsNormalized[i];
			
			GUIContent clickMe = null;
			// Checks run in this order, so a tutorial row shows LEARN even if it is locked, and a
			// locked row shows LOCKED even with a round in progress.
			if(stage.isTutorial) clickMe = new GUIContent("LEARN", learnIcon);
			else if(stage.locked) clickMe = new GUIContent("LOCKED", lockedIcon);
			else if(currentRoundName != string.Empty) clickMe = new GUIContent("PLAY", footballIcon);
			else clickMe = new GUIContent("ENTER", checkmarkIcon);
			
			// A locked row still draws a button, but its click is ignored.
			if (GUI.Button (new Rect (stageButtonN), clickMe) && stage.locked == false) 
			{
				StartCoroutine (GoToGame(stage));
			}
		}
		
		//end scrollable list
		GUI.EndScrollView ();
	}

	public virtual IEnumerator  GoToGame (Stage stage) 
	{
		//first, make sure time isn't frozen (if user quit in middle of a play)
		if(Time.timeScale == 0) Time.timeScale = 1.0f;
		
		//load new level
		GameObject go = GameObject.Find("SceneFader");
		go.SendMessage("FadeToBlack");
		
		GameObject soundGo = GameObject.Find("MenuSounds");
		soundGo.SendMessage("Play_select");
		
		gameVars.currentStage = stage;
			
		// Gives the fade and the select sound about a quarter second before the scene changes.
		yield return new WaitForSeconds (0.254f);	
		
		//music doesn't always get destroyed & recreated
		Destroy(GameObject.FindWithTag("Music"));		

		if(stage.isTutorial) Application.LoadLevel("Game");
		else Application.LoadLevel("Matchup");
	}

	public virtual void SetStages (UnityScript.Lang.Array stages) 
	{
		// The rect lists are rebuilt from empty on each call, so they always match the new stage
		// count.
		this.stages = (Stage[])stages.ToBuiltin(typeof(Stage));
		stageBoxesNormalized = new UnityScript.Lang.Array() ;
		stageButtonsNormalized = new UnityScript.Lang.Array() ;
		for (var i = 0; i < this.stages.Length; i++) 
		{
			// Box sizes are screen fractions; each row is offset by its pixel height plus
			// rowMargin, times its index.
			float heightPx = stageBox.height * Screen.height - (stageBox.height * 0.5f);
			
			// Sizes are screen fractions minus half the raw fraction. With stageBox.height 0.1, a
			// screen height of 800 and rowMargin 10, heightPx is 79.95, so row 2 sits 179.9 px
			// below row 0.
			Rect stageBoxN = new Rect( 	stageBox.x * Screen.width - (stageBox.width * 0.5f),
										stageBox.y * Screen.height - (stageBox.height * 0.5f) + ((heightPx + rowMargin) * i),
										stageBox.width * Screen.width - (stageBox.width * 0.5f),
										heightPx );
			
			stageBoxesNormalized.Push (stageBoxN);
			
			// Button rects use the same formula as the boxes but take their fractions from
			// stageButton.
			float heightBtnPx = stageButton.height * Screen.height - (stageButton.height * 0.5f);
			Rect stageButtonN = new Rect( 	stageButton.x * Screen.width - (stageButton.width * 0.5f),
											stageButton.y * Screen.height - (stageButton.height * 0.5f) + ((heightBtnPx + rowMargin) * i),
											stageButton.width * Screen.width - (stageButton.width * 0.5f),
											heightBtnPx);
			
			stageButtonsNormalized.Push (stageButtonN);
		}
	}

	public virtual void  Main () {}
}
