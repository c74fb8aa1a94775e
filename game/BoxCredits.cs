/*
 * Shows one credits box. Start places it once, and every OnGUI call redraws it with the icon.
 * Start also appends three stored PlayerPrefs integers to the text; each reads zero if its key has
 * never been set.
 */
using UnityEngine;

public class BoxCredits : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	public static string versionNum = "2.33";
	private string txt = "   TED ZALVERA: KICK RETURN - VERSION "+versionNum+" \n\n   DEVELOPED BY:\n      MIREVIK SOFTWARE LLC\n\n   SPECIAL THANKS TO: \n      PAT SAMPLE \n      CHRIS EXAMPLE \n      ROBIN TESTER \n      SAM DEMO \n      JORDAN MOCK\n      CASEY STUB (ILLUSTRATOR)\n      TAYLOR DUMMY\n      MORGAN FAUX\n      JAMIE PROXY\n\n   FONT: FJALLA (http://scripts.sil.org/OFL)";

	public void Start() {
		// Each fraction is multiplied by the screen size, then half the raw fraction is
		// subtracted. For example, area (0.5, 0.5, 0.8, 0.6) on a 1000x500 screen gives (499.6,
		// 249.7, 799.6, 299.7).
		areaNormalized = new Rect((area.x * Screen.width) - (area.width*0.5f), (area.y * Screen.height) - (area.height*0.5f), (area.width * Screen.width) - (area.width*0.5f), area.height * Screen.height - area.height*0.5f);
		boxNormalized = new Rect((box.x * Screen.width) - (box.width*0.5f), (box.y * Screen.height) - (box.height*0.5f), (box.width * Screen.width) - (box.width*0.5f), box.height * Screen.height - box.height*0.5f);
		txt = txt + " "+PlayerPrefs.GetInt("TOTAL_SPENT")+" AO: "+PlayerPrefs.GetInt("ADS_OFF")+" SRO: "+PlayerPrefs.GetInt("STAR_REQ_OFF");
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup (areaNormalized);
		
		GUI.Box(boxNormalized, new GUIContent(txt, icon));
		
		GUI.EndGroup ();
	}
}
