/*
 * Claim button on the game summary. Start hides it; when GameVars.calculatedWinnings is false, it
 * waits two seconds and plays a sound before showing it. The first click asks gameSummary to claim
 * the winnings, sets a PlayerPrefs flag for the next scene and starts GoToScene. GoToScene clears
 * the label, plays sounds, waits a second, then fades and loads the scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class ButtonClaim : MonoBehaviour {
	public GameSummary gameSummary;
	public GUISkin guiSkin;
	
	public Rect area;
	public Texture icon;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public string txt;
	public string scene;
	
	public Rect msgBox;
	private Rect msgBoxNormalized;

	public Rect msgTxtBox;
	private Rect msgTxtBoxNormalized;
	
	private GameVars gameVars;
	
	private bool isVisible;
	private bool clicked;
	private MenuSounds menuSounds;
	
	private bool loadingNextScene;


	public IEnumerator Start() {
		
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		msgBoxNormalized = Utils.Normalize(msgBox);
		msgTxtBoxNormalized = Utils.Normalize(msgTxtBox);
		
		isVisible = false;
		
		
		gameVars = GameObject.Find("GameVars").GetComponent<GameVars>();
		
		menuSounds = GameObject.Find("MenuSounds").GetComponent("MenuSounds") as MenuSounds;
		
		
		if(!gameVars.calculatedWinnings)
		{
			yield return new WaitForSeconds ((2)/1);
			menuSounds.Play_quiete_triangle();
		}
				
		isVisible = true;
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		GUI.depth = -2;
		
		GUI.BeginGroup (areaNormalized);
		
		if(isVisible && GUI.Button(boxNormalized, new GUIContent(txt, icon))) {	
		
			// Sign-on status is recorded on every click while the user is logged in, before the
			// clicked check.
			if(GoogleGPGS.Instance().IsUserLoggedIn())
				PlayerPrefs.SetInt("SIGNON_STATUS", 1);
		
			// clicked keeps ClaimWinnings from running twice; loadingNextScene in GoToScene guards
			// the scene load on its own.
			if(!clicked)
			{
				clicked = true;

				gameSummary.ClaimWinnings();

				PlayerPrefs.SetInt("COMING_FROM_GAME_SUMMARY", 1);

				StartCoroutine(GoToScene());
			}
			
		}
		
		GUI.EndGroup ();
	}
	
	public IEnumerator GoToScene() {
		
		if ( Time.timeScale == 0 )
        	Time.timeScale = 1;
        	
        if(loadingNextScene)
        	yield break;
        loadingNextScene = true;
        
        // With an empty label the button shows only its icon while the transition runs.
        txt = String.Empty;
        
        menuSounds.Play_select();
        menuSounds.Play_flat_synth();
        
        yield return new WaitForSeconds ((1)/1);
        
        GameObject.Find("SceneFader").SendMessage("FadeToBlack");
        
        AsyncOperation async = Application.LoadLevelAsync(scene);
	
        async.allowSceneActivation = false;
        
        yield return new WaitForSeconds ((0.254f)/1);
        async.allowSceneActivation = true;   
	}
}
