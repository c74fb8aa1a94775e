/*
 * Draws a button that opens the cash-purchase popup, titles it "GET MORE CASH" and logs the click
 * to two analytics services. Start turns the inspector rects into pixel rects once, and OnGUI
 * draws the button inside that group each GUI pass.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonGetCash : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	public GameObject popupBuyCashBox;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String txt;
	
	public void Start(){
		// Worked example on a 720 px wide screen: area.x 0.5 and area.width 0.4 give x = 360 - 0.2
		// = 359.8 and width = 288 - 0.2 = 287.8.
		areaNormalized = new Rect(area.x*Screen.width - area.width*0.5f, area.y*Screen.height - area.height*0.5f, area.width*Screen.width - area.width*0.5f, area.height*Screen.height - area.height*0.5f);
		boxNormalized = new Rect(box.x*Screen.width - box.width*0.5f, box.y*Screen.height - box.height*0.5f, box.width*Screen.width - box.width*0.5f, box.height*Screen.height - box.height*0.5f);
		
		// This gives 46 px on a 720 px screen and changes the shared skin.
		guiSkin.GetStyle("button").fontSize = (int)(0.065f * Screen.width);
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNormalized);
		if(GUI.Button(boxNormalized, new GUIContent(txt, icon) )) {
			GameObject popup = GameObject.Find("PopupBuyCashBox");
			
			// ToggleIsVisible flips visibility, so a second click would hide the popup again.
			popup.SendMessage("ToggleIsVisible");
			popup.SendMessage("SetTitle","GET MORE CASH");
			
			FlurryAnalytics.Instance().LogEvent("CLICKED_GET_MORE_CASH");
			AnalyticsCaller.NewDesignEvent("GetCash:Button:Clicked", 0f);
		}
		GUI.EndGroup();
	}
}
