/*
 * Back or quit button with an Escape-key shortcut. In back mode it starts visible, and a click or
 * Escape starts GoToScene, which fades, logs an analytics event and loads the target scene. Escape
 * is ignored while a cash-box popup is found and visible. In quit mode Escape toggles the button's
 * visibility, and a click quits the application.
 */
using System;
using System.Collections;
using UnityEngine;

public class ButtonBack : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public string txt;
	public string scene;
	
	public bool isQuit;
	public bool dontUseAsync;
	private bool isVisible;
	private bool loadingNextScene;


	public void Start() {
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		if(isQuit)
			isVisible = false;
		else
			isVisible = true;
			
		// A GameSummary target is kept only when GameVars says the previous scene was GameSummary;
		// otherwise the button goes to Settings.
		if(scene == "GameSummary")
		{
			GameVars gameVars = GameObject.Find("GameVars").GetComponent<GameVars>();
			if(gameVars.lastScene != "GameSummary")
				scene = "Settings";
		}
	}
	
	public void Update() {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			if(isVisible && !isQuit)
			{
				bool showingCashBox = false;
			
				GameObject popupBuyCashBox = GameObject.Find("PopupBuyCashBox");
			
				if(popupBuyCashBox != null)
				{
					PopupCashBox popupCashBox = popupBuyCashBox.GetComponent<PopupCashBox>();
					if(popupCashBox.isVisible)
						showingCashBox = true;
				}
				
				Debug.Log("showingCashBox: " + showingCashBox);
			
				if(!showingCashBox)
					StartCoroutine(GoToScene());
			}else if(isQuit)
			{
				isVisible = !isVisible;
				GameObject.Find("MenuSounds").SendMessage("Play_select");
			}
		}
	}
	
	public void OnGUI() {
		GUI.depth = -4;
		GUI.skin = guiSkin;
		
		GUI.BeginGroup (areaNormalized);
		
		if(isVisible && GUI.Button(boxNormalized, new GUIContent(txt, icon))) {
			
			if(isQuit)
				Application.Quit();
			else
				StartCoroutine(GoToScene());
		}
		
		GUI.EndGroup ();
	}
	
	public IEnumerator GoToScene() {
		
		if ( Time.timeScale == 0 )
        	Time.timeScale = 1;
        
        // Keeps repeated presses, or Escape plus a click, from loading twice. The flag stays set
        // for this object's life.
        if(loadingNextScene)
        	yield break;
        loadingNextScene = true;
        
        GameObject.Find("SceneFader").SendMessage("FadeToBlack");
        GameObject.Find("MenuSounds").SendMessage("Play_select");
        
        AnalyticsCaller.NewDesignEvent("GoToScene:" + scene, PlayerPrefs.GetInt ("CURRENT_STAGE_NUM"));
		
		if(dontUseAsync)
		{
			yield return new WaitForSeconds ((0.254f)/1);
			Application.LoadLevel(scene);			
		}else
		{
			// The scene loads in the background while activation waits about a quarter second
			// during the fade.
			AsyncOperation async = Application.LoadLevelAsync(scene);
		
			async.allowSceneActivation = false;

	        yield return new WaitForSeconds ((0.254f)/1);
	        async.allowSceneActivation = true;
	    }
	}
}
