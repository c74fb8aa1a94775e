/*
 * Shows a pulsing "BUY" box while no returner exists, and turns it into a plain confirmBox with no
 * text once one does. Start removes the object at once if a returner is already there. Otherwise
 * Update polls FreeAgents every 0.75 seconds and switches the look in place. Flicker, when
 * started, blanks the box for 0.25 seconds and restores the glow after another 0.25.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BuyReturnerHint : MonoBehaviour {
    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    private string txt = "  BUY";
    private bool glow;
    private float displayUpdateFreq = 0.75f;
    private float timer;
    private string style = "box";
    private bool hide;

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

      guiSkin.GetStyle("box").fontSize = (int)(Screen.width * 0.06f); 
      guiSkin.GetStyle("confirmBox").fontSize = (int)(Screen.width * 0.031f); 

      glow = true;

      // Logged before the returner check, so the event is recorded even when the object is
      // destroyed on the next line.
      FlurryAnalytics.Instance().LogEvent("RETURNER_UPGRADE_OR_FA_SHOWED");

      if (FreeAgents.ReternerExists()) {
Destroy(this.gameObject);
      }
    }

    public void Update() {
         timer += Time.deltaTime;
     // The timer limits the FreeAgents lookup to about once per 0.75 seconds instead of every
     // frame.
     if (timer >= displayUpdateFreq) {
         if (FreeAgents.ReternerExists()) {
           txt = "";
           style = "confirmBox";
           glow = false;
         }
         timer = 0;
     }
    }

    public IEnumerator Flicker() {
      hide = true;
      glow = false;
      yield return new WaitForSeconds(0.25f);
      hide = false;
      yield return new WaitForSeconds(0.25f);
      glow = true;
    }

    public void OnGUI() {
      GUI.depth = -1;
      GUI.skin = guiSkin;
      if (hide) return;

     	GUI.BeginGroup( areaNormalized );
      
      if (glow) {
        // |sin(12t)| runs from 0 to 1 and back every π/12, about 0.26 seconds. The alpha is
        // written into the skin's shared box style, so it keeps its last value when the glow
        // stops.
        var alpha =  Mathf.Abs(Mathf.Sin(Time.time*12.0f));
        var textColor = guiSkin.GetStyle("box").normal.textColor;
        textColor.a = alpha;
        guiSkin.GetStyle("box").normal.textColor = textColor;
      }
      GUI.Box( new Rect( boxNormalized ), new GUIContent(txt, icon), style); 
      GUI.EndGroup();
    }
}
