/*
 * Runs the end-of-game screen from a coroutine Start. It decides whether player 1 won, stops
 * replay recording, and stores a game Stat. On a non-forfeited win it fades in, plays a random
 * YouWon clip and possibly a star chime. It then preloads the GameSummary scene but holds its
 * activation until any fade-out has played. OnGUI draws the message, and once starAchieved is set
 * it draws the star and slides it upward.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
 public class WinnerLoser : MonoBehaviour
{
	public GUISkin guiSkin;
	
	public Rect  area;
	/// <summary>
	/// Pixel-space copies made once in Start, so later changes to the public rects take effect only
	/// after a restart; OnGUI reads these copies.
	/// </summary>
	private Rect  areaNormalized;
	
	public Rect  message;
	private Rect  messageNormalized;
	
	public Rect  star;
	private Rect  starNormalized;	
	public Texture starAchievedIcon;
	
	private string textMessage;

	private GameVars gameVars;
	private Replay replay;

	private bool wonGame;

	public AudioClip YouWon01;
	public AudioClip YouWon02;
	public AudioClip YouWon03;
	
	public AudioClip starChime;
	private AudioSource audioS;
	private bool starAchieved = false;
	
	 public virtual IEnumerator  Start ()
	{		
		audioS = (AudioSource)GetComponent (typeof(AudioSource));
		
		areaNormalized = Utils.Normalize (area);
		messageNormalized = Utils.Normalize (message);
		starNormalized = Utils.Normalize (star);		
		
		gameVars = (GameVars)GameObject.Find ("GameVars").GetComponent (typeof(GameVars)); 
		replay = (Replay)GameObject.Find ("Replay").GetComponent (typeof(Replay)); 
		
		// Uses >= so a tie counts as a win; at 14 to 14 the non-forfeit message is YOU WON.
		wonGame = gameVars.player1Points >= gameVars.player2Points;
		//if the game has been forfeited or no one won
		float waitTime = 0;		
		// A forfeit shows no message even if player 1 is ahead, and waitTime stays 0, so no
		// fade, voice or star happens.
		if (gameVars.forfeited) {
			textMessage = string.Empty;
		}
		else if (wonGame) {
			textMessage = "YOU WON";
			waitTime = 1.5f;
		}
		else {
			textMessage = string.Empty;	
		}				
		
		// Font size scales with screen width, for example 0.145 × 1280 = 185.6, truncated to 185.
		guiSkin.GetStyle ("box").fontSize = (int)(0.145f * Screen.width);			
		// Stores -1 under the scoreboard's tournament key whatever the outcome.
		PlayerPrefs.SetInt (ScoreBoard.PERSISTED_TOURNAMENT_KEY, -1);
				
		//replay
		replay.StopRecording ();
				
		if (waitTime > 0) {
			//fade from black
			GameObject.Find ("SceneFader").SendMessage ("FadeFromBlack");
			yield return  new WaitForSeconds(0.25f);
			
			Play_YouWon ();
			if (gameVars.gotStar) {
				yield return  new WaitForSeconds(0.75f);
				audioS.PlayOneShot (starChime);
				starAchieved = true;
			}
		}
		
		//persist the game's stats
		var stat = new Stat ();
		stat.won = wonGame;
		stat.forfeited = gameVars.forfeited;
		stat.numPoints = gameVars.player1Points;
		// Attempts add touchdowns and tackles, so 2 touchdowns and 3 tackles give 5.
		stat.numAtt = gameVars.tds + gameVars.tackles;
		stat.numTds = gameVars.tds;
		stat.num50to99 = gameVars.returnMidField;
		stat.num20to49 = gameVars.returnDecent;
		stat.num0to19 = gameVars.returnPoor;
		stat.numSaf = gameVars.returnSafety;
		stat.Persist ();
		
		// When waitTime is 0 this still yields one frame before the load starts.
		yield return  new WaitForSeconds(waitTime);
		
		//preload scene		
		var sLoad = Application.LoadLevelAsync ("GameSummary");
		// The scene keeps loading in the background but does not switch until this is set true,
		// which lets the fade-out finish first.
		sLoad.allowSceneActivation = false;
		
		if (waitTime > 0) {
			GameObject.Find ("SceneFader").SendMessage ("FadeToBlack");
			yield return  new WaitForSeconds(0.254f);
		}
		sLoad.allowSceneActivation = true;					
	}
	
	 public virtual void Update ()
	{
			
	}
	
	 public virtual void  OnGUI ()
	{
		GUI.skin = guiSkin;	
		
		GUI.BeginGroup (areaNormalized);
		GUI.Box (new Rect (messageNormalized), textMessage);
		if (starAchieved) {
			GUI.Box (new Rect (starNormalized), new GUIContent (string.Empty, starAchievedIcon), "star");
			// OnGUI can run several times per frame, one per GUI event, and each call raises the
			// star by 25.025 pixels. On a 1000-pixel-high screen it stops once y is at or below
			// 650.
			if (starAchieved && starNormalized.y > Screen.height * 0.65f) {
				starNormalized.y -= 25.025f;
			}
		}
		GUI.EndGroup ();
	}
	
	 public virtual void Play_YouWon01 ()
	{		
		audioS.PlayOneShot (YouWon01);
	}
	
	 public virtual void Play_YouWon02 ()
	{		
		audioS.PlayOneShot (YouWon02);
	}	
	
	 public virtual void Play_YouWon03 ()
	{		
		audioS.PlayOneShot (YouWon03);
	}
	
	 public virtual void Play_YouWon ()
	{
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_YouWon01 ();
		}
		else if (rand == 1) {
			Play_YouWon02 ();
		}
		else if (rand == 2) {
			Play_YouWon03 ();
		}
	}
}
