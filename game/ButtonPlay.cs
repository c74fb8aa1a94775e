/*
 * Draws the main play button and a message about signing a returner. Start reads saved progress.
 * On the StageSelect variant with no returner, it hides the button and shows the first message. It
 * sets glow for a first stages launch, or when the player has neither finished the tutorial nor
 * has a returner. OnGUI pulses the button's alpha while glow is set. On the TeamConfig variant, a
 * click sends a player with no tutorial and no returner into the tutorial stage of the Game scene.
 * GoToScene then fades out and loads the target scene asynchronously.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class ButtonPlay : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	public Texture icon;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String scene;
	
	public Rect msgBox;
	private Rect msgBoxNormalized;
	/// <summary>
	/// Index 0 is the message selected in Start, when no returner exists.
	/// </summary>
	private String[] msgTxt = new String[]{"YOU'VE BEEN AWARDED YOUR OWN TEAM!\n\nYOUR FIRST TASK IS TO SIGN A RETURNER!", "YOU NEED A RETURNER!\n\nSIGN A RETURNER FROM FREE AGENCY BEFORE PLAYING IN A TOURNAMENT."};
	public Rect msgTxtBox;
	private Rect msgTxtBoxNormalized;
	public Rect arrowHintBox;
	private Rect arrowHintBoxNormalized;
	private bool showingMsg;
	
	private bool hasReturner;
	private bool completedTutorial;
	
	private int msgNum;
	
	private GameVars gameVars;
	private bool isVisible = true;
	
	private bool glow;
	private bool loadingNextScene;
	
	public void Start(){
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		msgBoxNormalized = Utils.Normalize(msgBox);
		msgTxtBoxNormalized = Utils.Normalize(msgTxtBox);
		arrowHintBoxNormalized = Utils.Normalize(arrowHintBox);
		
		isVisible = true;
		
		if(FreeAgents.ReternerExists())
			hasReturner = true;
		
		// Hiding the button here lasts for this object's lifetime, because nothing below sets
		// isVisible back to true, not even dismissing the message.
		if(!hasReturner && scene == "StageSelect"){
			showingMsg = true;
			msgNum = 0;
			isVisible = false;
		} else if(scene == "StageSelect" && PlayerPrefs.GetInt("FIRST_STAGES_LAUNCH") == 0) {
			glow = true;
		}
		
		// The tutorial counts as done only when the stage-0 completion key holds exactly 1. A
		// missing key reads as 0 and counts as not done.
		if(PlayerPrefs.GetInt(Stage.STAGE_COMPLETED_KEY+"0") == 1)
			completedTutorial = true;
		else
			completedTutorial = false;
			
		if(!completedTutorial && !hasReturner){
			glow = true;
		}
		
		
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars)) ;
		
		arrowHintBoxNormalized = Utils.Normalize(arrowHintBox);
		
		guiSkin.GetStyle("msg_txt").fontSize = (int)(0.053f * Screen.width);
		guiSkin.GetStyle("button").fontSize = (int)(0.045f * Screen.width);
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.depth = -2;
		
		GUI.BeginGroup(areaNormalized);
		
		if(isVisible){
			if(glow){
				Color color = GUI.color;
				
				// Alpha follows the absolute value of sin(3t) and is clamped to at least 0.5, so
				// the button pulses between half and full opacity. At t = 0.1 s, sin 0.3 ≈ 0.30,
				// which is raised to 0.5.
				color.a = Mathf.Abs(Mathf.Sin(Time.time*3));
				
				if(color.a < 0.5f)
					color.a = 0.5f;
				
				GUI.color = color;
			}
				
			if( GUI.Button(boxNormalized, new GUIContent("", icon) )){
				// A user who is signed in at click time is stored as 1 under SIGNON_STATUS, the
				// opposite of the -1 written by the sign-out button.
				if(GoogleGPGS.Instance().IsUserLoggedIn()) {
                    PlayerPrefs.SetInt("SIGNON_STATUS", 1);
                }
				
				if(scene == "StageSelect" && !hasReturner){
					GameObject.Find("MenuSounds").SendMessage("Play_select");
					scene = "UpgradeReturner";
					StartCoroutine(GoToScene());
				} else {
					// This rewrites the scene field, so GoToScene loads Game and its analytics
					// event is named after Game.
					if(scene == "TeamConfig" && !completedTutorial && !hasReturner) {
						scene = "Game";
						gameVars.currentStage = Stages.GetTutorialStage();
						AnalyticsCaller.NewDesignEvent("Tutorial:Step01:ClickedPlay", 0f);
					}
					
					StartCoroutine(GoToScene());
				}
			}
		}
		
		GUI.EndGroup();
		
		// The message is drawn after EndGroup, so its rectangles are placed relative to the
		// screen, not to area.
		if(showingMsg){
			if(GUI.Button(msgBoxNormalized, "", "box")){
				GameObject.Find("MenuSounds").SendMessage("Play_select");
				showingMsg = false;
			}
			
			GUI.Box(msgTxtBoxNormalized, msgTxt[msgNum], "msg_txt");
			
			if(msgNum == 1)
				GUI.Box(arrowHintBoxNormalized, "", "arrow_hint");
		}
	}
	
	public IEnumerator GoToScene(){
		if(Time.timeScale == 0)
			Time.timeScale = 1;
		
		// The guard keeps repeated clicks from starting a second load. It is never cleared here.
		if(loadingNextScene)
			yield break;
		
		loadingNextScene = true;
		
		GameObject.Find("SceneFader").SendMessage("FadeToBlack");
		
        GameObject.Find("MenuSounds").SendMessage("Play_select");

		AnalyticsCaller.NewDesignEvent("GoToScene:"+scene, PlayerPrefs.GetInt("CURRENT_STAGE_NUM") );
		
		AsyncOperation async = Application.LoadLevelAsync(scene);
			
		// Activation waits 0.254 seconds after FadeToBlack is sent, so the fade can run before the
		// new scene replaces this one.
		async.allowSceneActivation = false;
		
		yield return new WaitForSeconds(0.254f);
		
		async.allowSceneActivation = true;
	}
}
