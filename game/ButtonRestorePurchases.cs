/*
 * Triggers a Unibiller purchase restore once when the scene starts and again on each button press.
 * The static RestoreFromCloud copies a fixed set of keys from cloud storage into local storage
 * through MyPrefs. Those keys cover free agents, equipment, the purchased-stats value and two
 * indexed families of availability entries.
 */
using UnityEngine;

public class ButtonRestorePurchases : MonoBehaviour {
    public GUISkin guiSkin;
    public Texture icon;
    public Rect area;
    Rect areaNormalized;
    public Rect box;
    Rect boxNormalized;
    public string txt;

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

      Unibiller.restoreTransactions();
    }

    public void Update() {

    }

    /// <summary>
    /// String keys are copied with the string variant and the rest with the int variant, one key
    /// per call.
    /// </summary>
    public static void RestoreFromCloud() {
      MyPrefs.SaveStringToLocalFromCloud(FreeAgents.FREEAGENTS_KEY);
      MyPrefs.SaveStringToLocalFromCloud(Equipment.EQUIPMENT_KEY);
      MyPrefs.SaveIntToLocalFromCloud(LifeTimeStats.STATS_PURCHASED_KEY);

      // Covers indices 0 through 19, that is UNI_AVAIL_0 to UNI_AVAIL_19; the FIELD_AVAIL loop
      // below uses the same range.
      for (int i = 0; i < 20; i++) {
        MyPrefs.SaveIntToLocalFromCloud("UNI_AVAIL_" + i);
      }
      for (int i = 0; i < 20; i++) {
        MyPrefs.SaveIntToLocalFromCloud("FIELD_AVAIL_" + i);
      }

    }
    

    public void OnGUI() {
        GUI.skin = guiSkin;
     	GUI.BeginGroup( areaNormalized );
      if( GUI.Button( new Rect( boxNormalized ), new GUIContent(txt, icon) )) {
        GameObject.Find("MenuSounds").SendMessage("Play_select");
        Unibiller.restoreTransactions();
      }
      GUI.EndGroup();
    }
}
