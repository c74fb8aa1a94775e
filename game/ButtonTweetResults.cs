/*
 * Offers a button that opens a prefilled tweet of a championship result. Start decides once
 * whether to show it. The rated-app preference must be "1" and the current round must have reached
 * the stage's enemy count. The stage number must be above 1 and not 999, and player 1 must have at
 * least as many points as player 2. Otherwise hide stays true and OnGUI draws nothing.
 */
using System;
using UnityEngine;

public class ButtonTweetResults : MonoBehaviour {
  private string href = "https://twitter.com/intent/tweet?source=webclient&text=";
    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    public string txt;
    public string buttonId;
    public string scene;
  private bool hide = false;

  private GameVars gameVars;

    public void Start() {
      areaNormalized = Utils.Normalize( area );
      boxNormalized = Utils.Normalize( box );

      var rate = PlayerPrefs.GetString(ButtonRateApp.RATED_PREF_KEY);
      if (rate != "1") {
        hide = true;
      } else {
        gameVars = (GameVars) GameObject.Find( "GameVars" ).GetComponent(typeof(GameVars));
        // Once the round counter reaches the length of the enemy list, the last enemy faced sits
        // at index currentRound - 1.
        var isChampionship = gameVars.currentStage.currentRound >= gameVars.currentStage.enemyNames.length;

        if (isChampionship && gameVars.currentStage.num > 1 && gameVars.currentStage.num != 999 && gameVars.player1Points >= gameVars.player2Points) {
          var enemyName = gameVars.currentStage.enemyNames[gameVars.currentStage.currentRound - 1];
          var player1Name = gameVars.player1Name;
          var player1Points = gameVars.player1Points + "";
          var player2Name = enemyName;
          var player2Points = gameVars.player2Points + "";
          var stageName = gameVars.currentStage.name;
          // Example: names A and B with 7 and 3 points on stage X give "A: 7 B: 3 [X -
          // CHAMPIONSHIP] #kickreturn". That text is URL-escaped and appended to the tweet intent
          // address.
          var tweet = player1Name + ": " + player1Points + " " + player2Name + ": " + player2Points + " [" + stageName + " - CHAMPIONSHIP] #kickreturn";
          href += WWW.EscapeURL(tweet);
          guiSkin.GetStyle("button").fontSize = (int)(0.065f * Screen.width);
        } else {
          hide = true;
        }
      }

        
    }

    public void Update() {

    }

    public void OnGUI() {
      if (hide) return;

      GUI.skin = guiSkin;
    	GUI.BeginGroup( areaNormalized );
      if( GUI.Button( new Rect( boxNormalized ), new GUIContent ( txt, icon  ))) Application.OpenURL(href);
      GUI.EndGroup();
    }
}
