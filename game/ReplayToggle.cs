/*
 * Shows a replay on/off button whose label starts from the saved PlayerPrefs value and flips that
 * value on each press. Start finds the scene's Replay and PopupTip components by object name.
 * Update re-reads whether replays should be offered, and OnGUI draws the button only while they
 * are.
 */
using UnityEngine;

public class ReplayToggle : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	//The GUI button
	public Rect box;
	private Rect boxNormalized;
	private string txt;
	private string offMsg="REPLAYS: OFF";
	private string onMsg="REPLAYS: ON";
	public static string ON_PREF_KEY="REPLAYS_ON";
	private Replay replay;
	private bool replayVisibleToUser;
	private PopupGenericTip popupTip;
			
	public void Start () {
		replay=(Replay)GameObject.Find("Replay").GetComponent(typeof(Replay));
		replayVisibleToUser=replay.ReplayIsVisibleToUser();
		popupTip=(PopupGenericTip)GameObject.Find("PopupTip").GetComponent(typeof(PopupGenericTip));
		
		//Normalize values
		areaNormalized=Utils.Normalize(area);
		boxNormalized=Utils.Normalize(box);
		// A key that was never saved reads as 0, so the label defaults to OFF.
		if (PlayerPrefs.GetInt(ON_PREF_KEY)==1)
			txt=onMsg;
		else
			txt=offMsg;
	}
	
	public void Update () {
		// Replay's support check may end after this scene started.
		replayVisibleToUser=replay.ReplayIsVisibleToUser();
	}
	
	public void OnGUI(){
		//Force GUI skin from frame to frame
		GUI.skin=guiSkin;
		
		//Begin GUI definition
		GUI.BeginGroup(areaNormalized);
		
		//If Button is pressed, toggle replays
		if(replayVisibleToUser && GUI.Button(new Rect(boxNormalized.x, boxNormalized.y, boxNormalized.width, boxNormalized.height), txt)){
			GameObject.Find("MenuSounds").SendMessage("Play_select");
			// The label text is the only toggle state kept here. Turning replays on also raises
			// the popup tip; turning them off does not.
			if (txt==onMsg){
				txt=offMsg;
				replay.DisableReplay();
				PlayerPrefs.SetInt(ON_PREF_KEY,0);
			}
			else{
				txt=onMsg;
				replay.EnableReplay();
				PlayerPrefs.SetInt(ON_PREF_KEY,1);
				popupTip.showingMsg=true;
			}
			
		}
		
		GUI.EndGroup();
	}		
	
}
