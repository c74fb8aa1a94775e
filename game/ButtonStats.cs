/*
 * Draws a button that loads a configured scene behind a fade to black. A click in OnGUI starts the
 * GoToScene coroutine, and a flag keeps repeated clicks from starting a second load.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ButtonStats : MonoBehaviour {

    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    public string txt;
    public string scene;

  bool loadingNextScene;

    public void Start() {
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

      // Scales the shared skin's button font to 6.5% of screen width, e.g. 41 pixels on a 640-wide
      // screen (41.6 truncated).
      guiSkin.button.fontSize = (int)(0.065f * Screen.width);
    }

    public void Update() {

    }

    public void OnGUI() {
        GUI.skin = guiSkin;
     	GUI.BeginGroup( areaNormalized );
      if( GUI.Button( new Rect( boxNormalized ), new GUIContent(txt, icon ) )) StartCoroutine(GoToScene());
      GUI.EndGroup();
    }

    public IEnumerator GoToScene() {
        // WaitForSeconds runs on scaled time, so at timeScale 0 the coroutine would never reach
        // the activation step below.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        if (loadingNextScene) yield break;
        loadingNextScene = true;
        GameObject.Find("SceneFader").SendMessage("FadeToBlack");
        GameObject.Find("MenuSounds").SendMessage("Play_select");

        AsyncOperation async = Application.LoadLevelAsync(scene);
        // Holding activation lets the scene load in the background while the fade plays; it
        // switches in after 0.254 seconds.
        async.allowSceneActivation = false;
        yield return new WaitForSeconds(0.254f);
        async.allowSceneActivation = true;
    }
}
