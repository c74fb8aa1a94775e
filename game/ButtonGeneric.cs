/*
 * A configurable menu button that either opens a link or loads a scene. Start converts the
 * fractional area and box to pixels and picks the link to use. Until the button named by buttonId
 * has been pressed once, Start also appends alertTxt to the label. OnGUI draws the button. A click
 * saves the pressed flag, then opens the link if one is set and otherwise starts GoToScene, which
 * fades out and loads the scene asynchronously.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class ButtonGeneric : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String txt;
	public String buttonId;
	
	public String scene;
	
	public String href;
	public String hrefAndroid;
	private String hrefForThisDevice;

	private bool hide;
	
	public String alertTxt;
	
	public bool isTeamScreen;
	private bool loadingNextScene;
	
	public void Start(){
		// Fractions are scaled to pixels, then half the raw fraction is subtracted. For example,
		// area.x 0.5 and width 0.2 on a screen 1000 pixels wide give x 499.9 and width 199.9.
		areaNormalized = new Rect(area.x*Screen.width - area.width*0.5f, area.y*Screen.height - area.height*0.5f, area.width*Screen.width - area.width*0.5f, area.height*Screen.height - area.height*0.5f);
		boxNormalized = new Rect(box.x*Screen.width - box.width*0.5f, box.y*Screen.height - box.height*0.5f, box.width*Screen.width - box.width*0.5f, box.height*Screen.height - box.height*0.5f);
		
		// The "1" stored under buttonId on a click is what stops the alert text from being
		// appended on later starts.
		if(alertTxt != null && alertTxt.Length > 0 && PlayerPrefs.GetString(buttonId) != "1")
			txt += alertTxt;
			
		guiSkin.GetStyle("button").fontSize = (int)(0.065f * Screen.width);
		
		// This overrides the size set just above, so team screens use the smaller font.
		if(isTeamScreen)
			guiSkin.GetStyle("button").fontSize = (int)(0.03f * Screen.width);
		
		hrefForThisDevice = href;
		
		// A non-empty hrefAndroid takes priority over href.
		if(hrefAndroid != null && hrefAndroid != String.Empty)
			hrefForThisDevice = hrefAndroid;
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		if(hide)
			return;
			
		GUI.depth = -1;
		
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNormalized);
		if(GUI.Button(boxNormalized, new GUIContent(txt, icon) )) {
			if(alertTxt != null && alertTxt.Length > 0)
				PlayerPrefs.SetString(buttonId, "1");
			
			if(hrefForThisDevice != null && hrefForThisDevice != String.Empty) {
				Application.OpenURL(hrefForThisDevice);
			} else {
				StartCoroutine(GoToScene());
			}
		}
		GUI.EndGroup();
	}
	
	public IEnumerator GoToScene(){
		if(Time.timeScale == 0)
			Time.timeScale = 1;
		
		// loadingNextScene stops a second click from starting another load. Nothing in this class
		// resets it. The time scale is restored before this check, so a paused game is unpaused
		// even on a repeated call.
		if(loadingNextScene)
			yield break;
			
		loadingNextScene = true;
		
		AnalyticsCaller.NewDesignEvent("GoToScene:"+scene, PlayerPrefs.GetInt("CURRENT_STAGE_NUM") );

		GameObject.Find("SceneFader").SendMessage("FadeToBlack");
		
        GameObject.Find("MenuSounds").SendMessage("Play_select");

		AsyncOperation async = Application.LoadLevelAsync(scene);
		// Activation waits 0.254 seconds after FadeToBlack is sent, so the current scene stays in
		// place while the fade runs.
		async.allowSceneActivation = false;
		
		yield return new WaitForSeconds(0.254f);
		
		async.allowSceneActivation = true;
	}
}
