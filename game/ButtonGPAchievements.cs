/*
 * Draws an icon button that opens the Google Play achievements view. Start sets the font size and
 * prepares both rectangles once. OnGUI then draws the button inside that group on each GUI pass,
 * and each click sends one sound message and two analytics events.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonGPAchievements : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String txt;
	private bool enabledForDevice = true;
	
	public void Start(){
		// The font size follows the screen width, so a screen 1280 pixels wide gives 32.
		guiSkin.GetStyle("button").fontSize = (int)(0.025f * Screen.width);
		
		if(txt == String.Empty)
			txt = "                         .";
			
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		if(!enabledForDevice)
			return;
			
		GUI.skin = guiSkin;
		GUI.depth = -1;
		
		GUI.BeginGroup(areaNormalized);
		
		if(GUI.Button(boxNormalized, new GUIContent("  "+txt, icon))) {
            GameObject.Find("MenuSounds").SendMessage("Play_select");
			GoogleGPGS.Instance().ShowAchievements();
			FlurryAnalytics.Instance().LogEvent("CLICKED_GP_ACHIEVEMENTS");
			AnalyticsCaller.NewDesignEvent("Achievements:Button:Clicked", 0f);
		}
		GUI.EndGroup();
	}
}
