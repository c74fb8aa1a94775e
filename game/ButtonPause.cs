/*
 * Draws the in-game pause button and also pauses play when the app goes to the background. Start
 * finds GameController by name; it is used by both the button and the pause callback.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonPause : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public String txt;

	private GameController gameController;
	
	public void Start(){
		gameController = (GameController) GameObject.Find("GameController").GetComponent(typeof(GameController)) ;
		
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
	}
	
	public void OnApplicationPause(bool pause){
		if(pause){
			// Pauses only if no pause popup exists yet and play is running, avoiding a second
			// popup.
			if(gameController != null && gameController.GetPopupPauseInstance() == null && Time.timeScale == 1)
				gameController.Pause();

		} else {
			// On resume, time is frozen again while the pause popup is still open.
			if(gameController != null && gameController.GetPopupPauseInstance() != null)
				Time.timeScale = 0;
		}
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNormalized);
		
		// The style comes from the skin's "pause_button" entry.
		if(GUI.Button(boxNormalized, txt, "pause_button")){
			gameController.Pause();
		}
		
		GUI.EndGroup();
	}
}
