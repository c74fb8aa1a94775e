/*
 * Draws an icon button that opens the Google Play leaderboard list. Start sizes the font from the
 * screen width and prepares the area and box rectangles once. On a click, OnGUI plays the menu
 * select sound, opens the leaderboards and records the click in two analytics services.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonGPLeaderboards : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String txt;
	private bool enabledForDevice = true;
	
	public void Start(){
		guiSkin.GetStyle("button").fontSize = (int)(0.025f * Screen.width);
		
		if(txt == String.Empty)
			txt = "                         .";
			
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
	}
	
	public void OnGUI() {
		if(!enabledForDevice)
			return;
			
		GUI.skin = guiSkin;
		GUI.depth = -1;
		
		// The box rectangle is placed relative to this group, which is opened from area.
		GUI.BeginGroup(areaNormalized);
		
		if(GUI.Button(boxNormalized, new GUIContent("  "+txt, icon))) {
            GameObject.Find("MenuSounds").SendMessage("Play_select");
			GoogleGPGS.Instance().ShowAllLeaderboards();
			FlurryAnalytics.Instance().LogEvent("CLICKED_GP_LEADERBOARDS");
			AnalyticsCaller.NewDesignEvent("Leaderboards:Button:Clicked", 0f);
		}
		
		GUI.EndGroup();
	}
}
