/*
 * Shows a Google Play games sign-in or sign-out button, chosen by onHomeScreen. The logged-in
 * state is read only in Start, so off the home screen the sign-out button appears only if the user
 * was logged in when the object started. On the home screen a click logs in, or, if the user is
 * already logged in, widens the rectangles, drops the icon and shows a confirmation. Elsewhere a
 * click logs out and stores -1 under SIGNON_STATUS.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonGPSignon : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Texture iOSicon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private String txt;
	private bool isSignedIn;
	public bool onHomeScreen;
	private bool clicked;
	private bool enabledForDevice = true;
	
	public void Start(){
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		guiSkin.GetStyle("button").fontSize = (int)(0.025f * Screen.width);
		
		isSignedIn = GoogleGPGS.Instance().IsUserLoggedIn();
		
		if(onHomeScreen)
			txt = String.Empty;
        else
			txt = "SIGN OUT OF ACHIEVEMENTS & LEADERBOARDS";
	}
	
	public void OnGUI() {
		if(!enabledForDevice)
			return;
			
		GUI.skin = guiSkin;
		GUI.depth = -1;
		
		GUI.BeginGroup(areaNormalized);
		
		// isSignedIn is not updated after Logout, so the button stays on screen and its text
		// changes to report the sign-out.
		if(!onHomeScreen && isSignedIn) {
			if(GUI.Button(boxNormalized, new GUIContent(txt, icon))) {
                GameObject.Find("MenuSounds").SendMessage("Play_select");
				GoogleGPGS.Instance().Logout();
				txt = "SUCCESSFULLY SIGNED OUT, COME BACK SOON!  ";
				PlayerPrefs.SetInt("SIGNON_STATUS", -1);
			}
		} else if ( onHomeScreen && ( GUI.Button(boxNormalized, new GUIContent(txt, icon) ) ) ) {
	        GameObject.Find("MenuSounds").SendMessage("Play_select");

			// The login state is checked again at click time rather than taken from isSignedIn,
			// which was read in Start.
			if(GoogleGPGS.Instance().IsUserLoggedIn()) {
				areaNormalized = new Rect((area.x-0.35f)*Screen.width - area.width*0.5f, area.y*Screen.height - area.height*0.5f, (area.width+0.26f)*Screen.width - area.width*0.4f, (area.height)*Screen.height - area.height*0.5f);
				boxNormalized = new Rect(box.x*Screen.width - box.width*0.5f, box.y*Screen.height - box.height*0.5f, (area.width+0.26f)*Screen.width - box.width*0.4f, box.height*Screen.height - box.height*0.5f);
				icon = null;
				txt = "CONGRATS, YOU ARE ALREADY SIGNED IN!";
			} else {
				GoogleGPGS.Instance().Login();
				FlurryAnalytics.Instance().LogEvent("CLICKED_GP_SIGN_IN");
			}
		}
		
		GUI.EndGroup();
	}
}
