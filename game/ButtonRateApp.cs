/*
 * Shows a rate-the-app button and remembers whether the player has rated. On the game summary
 * screen the button is hidden if already rated, or unless the current stage number is above 1, is
 * not 999, and player 1 did not trail on points. A click sets an in-progress flag, opens the store
 * page, shows a waiting label and calls ProcessRating after 1.5 seconds. On the home screen the
 * button stays hidden unless a rating was left in progress, in which case ProcessRating runs after
 * 1.2 seconds and the thank-you label appears.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class ButtonRateApp : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private String txt = "RATE APP";
	private GameVars gameVars;
	private String href = "https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=YOUR_APP_STORE_ID&type=Purple+Software";
	private String thankYouTxt = "THANK YOU";
	private String waitingTxt = "WAITING\nFOR REVIEW";
	[System.NonSerialized]
	public static String RATED_PREF_KEY = "RATED_V_233";
	[System.NonSerialized]
	public static String RATING_IN_PROGRESS_KEY = "RATING_IN_PROGRESS";
	private bool alreadyRated;
	public bool isGameSummary;
	public bool isHomeScreen;
	
	private bool isVisible = true;

	/// <summary>
	/// Start returns IEnumerator, so Unity runs it as a coroutine and the home-screen wait below
	/// does not hold up the scene.
	/// </summary>
	public IEnumerator Start(){
		areaNormalized = new Rect(area.x*Screen.width - area.width*0.5f, area.y*Screen.height - area.height*0.5f, area.width*Screen.width - area.width*0.5f, area.height*Screen.height - area.height*0.5f);
		boxNormalized = new Rect(box.x*Screen.width - box.width*0.5f, box.y*Screen.height - box.height*0.5f, box.width*Screen.width - box.width*0.5f, box.height*Screen.height - box.height*0.5f);
		
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars)) ;
		
		href = "market://details?id=com.calvefen.kickreturngame";
		
		alreadyRated = (PlayerPrefs.GetString(RATED_PREF_KEY) == "1");
		
		if(alreadyRated){
			if(isGameSummary)
				isVisible = false;
		} else if ((gameVars.currentStage.num > 1 && gameVars.currentStage.num != 999 && gameVars.player1Points >= gameVars.player2Points) || !isGameSummary ){
			if(isGameSummary) {
				AnalyticsCaller.NewDesignEvent("RateButton:GameSummary:Show", gameVars.currentStage.num );
			} else {
				AnalyticsCaller.NewDesignEvent("RateButton:Settings:Show", gameVars.currentStage.num );
			}
		} else {
			isVisible = false;
		}
		
		if(isHomeScreen) {
			isVisible = false;

			// The flag set by RateApp is kept in PlayerPrefs, so a player who left the app to rate
			// is marked as rated on a later home-screen visit.
			if(PlayerPrefs.GetInt(RATING_IN_PROGRESS_KEY) == 1) {
				yield return new WaitForSeconds(1.2f);
				ProcessRating();
				isVisible = true;
			}
		}
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		
		if(isVisible){
			GUI.skin = guiSkin;
			
			GUI.BeginGroup(areaNormalized);
			if(GUI.Button(boxNormalized, new GUIContent(txt, icon) )) {
				// Once the label shows waiting or thank-you, clicks do nothing, so one press opens
				// the store only once.
				if(txt != thankYouTxt && txt != waitingTxt)
					StartCoroutine(RateApp());
			}	
			GUI.EndGroup();
		}
	}

	public IEnumerator RateApp(){
		PlayerPrefs.SetInt(RATING_IN_PROGRESS_KEY, 1);
		
		if(isGameSummary) {
			AnalyticsCaller.NewDesignEvent("RateButton:GameSummary:Clicked", gameVars.currentStage.num );
		} else {
			AnalyticsCaller.NewDesignEvent("RateButton:Settings:Clicked", gameVars.currentStage.num );
		}
		
		Application.OpenURL(href);
		txt = waitingTxt;
		
		yield return new WaitForSeconds(1.5f);
		
		ProcessRating();
	}
	
	public void ProcessRating(){
		// Clearing the in-progress flag first means the home-screen path in Start will not process
		// the same rating again.
		PlayerPrefs.SetInt(RATING_IN_PROGRESS_KEY, 0);
		txt = thankYouTxt;
		
		PlayerPrefs.SetString(RATED_PREF_KEY, "1");
		FlurryAnalytics.Instance().LogEvent("RATED_APP");
	}
}
