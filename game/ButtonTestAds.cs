/*
 * A test button whose effect depends on which inspector flags are set. From the fifth click on,
 * unless tenPt is set, each click runs one test. It either opens the Heyzap mediation test suite,
 * exercises interstitials through the AdMediation object, or tags the OneSignal user and loads the
 * notification example scene. With tenPt set, the 50th click turns the OPP_TO_10_PT preference on
 * and the 60th turns it off.
 */
using UnityEngine;

public class ButtonTestAds : MonoBehaviour {

    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    public string txt;

    private GameVars gameVars;
    private Credit credit;

    private int numClicks = 0;

    public bool testSuite = false;
    public bool testInt = false;
    public bool tenPt = false;
    public bool testNotifications = false;

    public void Start() {
        var gameVarsObject = GameObject.Find( "GameVars" );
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
     	GUI.BeginGroup( areaNormalized );
      if( GUI.Button( new Rect( boxNormalized ), new GUIContent(txt, icon) )) {
        numClicks++;
        // The flags are tried in the order testSuite, testInt, testNotifications, so only the
        // first one that is set takes effect.
        if (numClicks >= 5 && !tenPt) {
            GameObject adController = GameObject.Find("AdMediation");
            if (testSuite) {
                Debug.Log ("SUITE");
                Heyzap.HeyzapAds.ShowMediationTestSuite();
            } else if (testInt) {
                Debug.Log ("INT");
                // Even counts show an interstitial and odd counts request one: click 5 requests,
                // click 6 shows, click 7 requests again.
                if (numClicks % 2 == 0) {
                    adController.SendMessage("ShowInt");                
                }
                else {
                    adController.SendMessage("ReqInt");
                }
            } else if (testNotifications) {
                OneSignal.SendTag("is_test", "true");
                Application.LoadLevel("OneSignalExampleScene");
            }
        }

        // These branches fire only at exactly 50 and 60 clicks; numClicks keeps counting and is
        // never reset, so later clicks do nothing here.
        if (numClicks == 50 && tenPt) {
            Debug.Log ("OPP TO 10");
            FlurryAnalytics.Instance().LogEvent("SET_OPP_TO_10_PT");
            PlayerPrefs.SetInt("OPP_TO_10_PT", 1);
        } else if (numClicks == 60 && tenPt) {
            Debug.Log ("OPP TO 10 OFF");
            PlayerPrefs.SetInt("OPP_TO_10_PT", 0);
        }
      }
      GUI.EndGroup();
    }
}
