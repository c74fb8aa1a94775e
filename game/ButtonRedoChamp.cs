/*
 * Offers a redo, either as a purchase or as a one-time free use. Start shows the button only when
 * the current round index has reached the number of enemy names, the stage number is above 2 and
 * not 999, and player 1 trails on points. The free label appears until the used_free_redo_5 flag
 * is set. A click plays the select sound, records the free use if one is still available, and
 * sends PurchaseChampRedo to PopupBuyCashBox with whether the free redo was already spent.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonRedoChamp : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private String txt = "USD 0.99";
	public String buttonId;
	
	public String scene;
	
	private String href = "https://twitter.com/intent/tweet?source=webclient&text=";

	private bool hide;

	private GameVars gameVars;
	
	private bool usedFree;
	
	public void Start(){
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars)) ;
		
		int nextRoundNum = gameVars.currentStage.currentRound;
		// With three enemy names, a currentRound of 3 counts as lost and a currentRound of 2 does
		// not.
		bool nextRoundLost = nextRoundNum >= gameVars.currentStage.enemyNames.length;
		
		if(nextRoundLost && gameVars.currentStage.num > 2 && gameVars.currentStage.num != 999 && gameVars.player1Points < gameVars.player2Points) {
			usedFree = PlayerPrefs.GetInt("used_free_redo_5") > 0;
			if(!usedFree)
				txt = "1 FREE";
			
			guiSkin.GetStyle("button").fontSize = (int)(0.035f * Screen.width);
		} else {
			hide = true;
		}
	}
	
	public void Update(){
		
	}
	
	public void OnGUI() {
		// The depth is set before the hide check, so it applies even when nothing is drawn.
		GUI.depth = -1;
		
		if(hide)
			return;
			
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNormalized);
		if(GUI.Button(boxNormalized, new GUIContent(txt, icon) )) {
            GameObject.Find("MenuSounds").SendMessage("Play_select");

			GameObject popup = GameObject.Find("PopupBuyCashBox");
			
			if(!usedFree) {
				PlayerPrefs.SetInt("used_free_redo_5", 1);
			} else {
				txt = "BUYING...";
			}
			
			popup.SendMessage("PurchaseChampRedo", usedFree);
		}
		GUI.EndGroup();
	}
}
