/*
 * Shows a reward-doubling banner only on Sundays. Start places the box and sizes the shared box
 * font to 3.8% of screen width. On any other day by the device's local clock, Start destroys the
 * whole object, so OnGUI never draws.
 */
using System;
using UnityEngine;

public class BoxDoubledPrizeMsg : MonoBehaviour {
	public GUISkin guiSkin;
	public Texture icon;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	private string txt = "IT'S FOOTBALL SUNDAY! ALL REWARDS DOUBLED!";

	public void Start() {
		areaNormalized = new Rect((area.x * Screen.width) - (area.width*0.5f), (area.y * Screen.height) - (area.height*0.5f), (area.width * Screen.width) - (area.width*0.5f), area.height * Screen.height - area.height*0.5f);
		boxNormalized = new Rect((box.x * Screen.width) - (box.width*0.5f), (box.y * Screen.height) - (box.height*0.5f), (box.width * Screen.width) - (box.width*0.5f), box.height * Screen.height - box.height*0.5f);
		
		guiSkin.GetStyle("box").fontSize = (int)(0.038f * Screen.width);
		
		// The three-letter day name is read in the invariant culture, so the "Sun" test holds on
		// every device.
		if(DateTime.Now.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture) != "Sun")
			Destroy(gameObject);
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
		// Depth -3 draws this above GUI layers with a greater depth value.
		GUI.depth = -3;
		
		GUI.skin = guiSkin;
		
		GUI.BeginGroup (areaNormalized);
		
		GUI.Box(boxNormalized, new GUIContent(txt, icon));
		
		GUI.EndGroup ();
	}
}
