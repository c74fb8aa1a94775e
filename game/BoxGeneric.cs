/*
 * Draws a box with text and an icon set in the inspector. Start converts the fractional area and
 * box to pixels only once, so later screen size changes do not move it. OnGUI redraws the box
 * inside the area group every frame.
 */
using UnityEngine;

public class BoxGeneric : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	
	public string txt;
	
	public void Start() {
		areaNormalized = new Rect((area.x * Screen.width) - (area.width*0.5f), (area.y * Screen.height) - (area.height*0.5f), (area.width * Screen.width) - (area.width*0.5f), area.height * Screen.height - area.height*0.5f);
		boxNormalized = new Rect((box.x * Screen.width) - (box.width*0.5f), (box.y * Screen.height) - (box.height*0.5f), (box.width * Screen.width) - (box.width*0.5f), box.height * Screen.height - box.height*0.5f);
		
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
