/*
 * Draws a button that erases every saved PlayerPrefs value and clears the transactions recorded by
 * Unibiller when pressed. Start converts the screen-fraction rects into pixel rects once, and
 * OnGUI draws inside them each frame.
 */
using UnityEngine;

public class ButtonResetGame : MonoBehaviour {
    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    public string txt;

    private GameVars gameVars;
    private Credit credit;

    public void Start() {
        var gameVarsObject = GameObject.Find( "GameVars" );
        gameVars = (GameVars) gameVarsObject.GetComponent(typeof(GameVars));
        credit = (Credit) gameVarsObject.GetComponent(typeof(Credit));

        // Example on a 640x960 screen with area (0.5, 0.5, 0.2, 0.1): x = 320 - 0.1 = 319.9, y =
        // 480 - 0.05 = 479.95, width = 128 - 0.1 = 127.9, height = 96 - 0.05 = 95.95.
        areaNormalized = new Rect(
        area.x * Screen.width - area.width * 0.5f, 
        area.y * Screen.height - area.height * 0.5f,
        (area.width) * Screen.width - area.width * 0.5f, 
        (area.height) * Screen.height - area.height * 0.5f );
      boxNormalized = new Rect( 
        box.x * Screen.width - box.width * 0.5f,
        box.y * Screen.height - box.height * 0.5f,
        box.width * Screen.width - box.width * 0.5f,
        box.height * Screen.height - box.height * 0.5f );                                                                                                                                                                  
    }

    public void Update() {

    }

    public void OnGUI() {
        GUI.skin = guiSkin;
    	// Lower depth draws on top, so -9 puts this button above GUI drawn at higher depth values.
    	GUI.depth = -9;
     	GUI.BeginGroup( areaNormalized );
      if( GUI.Button( new Rect( boxNormalized ), new GUIContent(txt, icon ) )) {
        PlayerPrefs.DeleteAll();
        Unibiller.clearTransactions();
      }
      GUI.EndGroup();
    }
}
