/*
 * Button that either opens a link or loads a scene, and pulses its label when
 * FreeAgents.ReternerExists is false at Start. OnGUI saves the shared button style's text colour
 * and fades its alpha with |sin(8t)| while glow is set. It then draws the button and writes the
 * saved colour back. A non-empty href takes priority over scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class ButtonFreeAgency : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public string txt;
	public string scene;
	public string href;
	
	public bool glow;
	
	private bool loadingNextScene;
	
	public void Start() {
		areaNormalized = new Rect((area.x * Screen.width) - (area.width*0.5f), (area.y * Screen.height) - (area.height*0.5f), (area.width * Screen.width) - (area.width*0.5f), area.height * Screen.height - area.height*0.5f);
		boxNormalized = new Rect((box.x * Screen.width) - (box.width*0.5f), (box.y * Screen.height) - (box.height*0.5f), (box.width * Screen.width) - (box.width*0.5f), box.height * Screen.height - box.height*0.5f);
		
		// Sets the font for every button drawn with this skin to 3% of screen width, e.g. 30
		// pixels at 1000 wide.
		guiSkin.GetStyle("button").fontSize = (int)(0.03f * Screen.width);
		
		// glow is public, so an inspector value of true stays on even when this check would leave
		// it off.
		if(!FreeAgents.ReternerExists())
			glow = true;
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup (areaNormalized);
		
		// The shared button style gets its colour back once this button is drawn, so other
		// buttons on this skin don't pulse.
		Color textColor = guiSkin.button.normal.textColor;
		if(glow)
		{
			float a = Mathf.Abs(Mathf.Sin(Time.time * 8));
			Color color = guiSkin.button.normal.textColor;
			color.a = a;
			guiSkin.button.normal.textColor = color;
		}
		
		if(GUI.Button(boxNormalized, new GUIContent(txt, icon))) {
			
			if(href != null && href != String.Empty)
				Application.OpenURL(href);
			else
				StartCoroutine(GoToScene());
		}
		guiSkin.button.normal.textColor = textColor;
		

		GUI.EndGroup ();
	}
	
	public IEnumerator GoToScene() {
		
		if ( Time.timeScale == 0 )
        	Time.timeScale = 1;
		
		if(loadingNextScene)
        	yield break;
        loadingNextScene = true;
        
        AnalyticsCaller.NewDesignEvent("GoToScene:" + scene, PlayerPrefs.GetInt ("CURRENT_STAGE_NUM"));

        
        GameObject.Find("SceneFader").SendMessage("FadeToBlack");
        GameObject.Find("MenuSounds").SendMessage("Play_select");
		
		// Scene activation is held for about a quarter second after the fade starts.
		AsyncOperation loadOperation = Application.LoadLevelAsync(scene);
		loadOperation.allowSceneActivation = false;

		yield return new WaitForSeconds ((0.254f)/1);
		loadOperation.allowSceneActivation = true;
	}
}
