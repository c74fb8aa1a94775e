/*
 * Draws a price button with group separators in the current culture, e.g. 12500 shows as $12,500
 * where commas group digits. A click has no effect.
 */
using UnityEngine;

public class ButtonBuy : MonoBehaviour {
	public GUISkin guiSkin;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public int price;
	
	public void Start() {
		// Each fraction is multiplied by the screen size, then half the raw fraction is
		// subtracted.
		areaNormalized = new Rect((area.x * Screen.width) - (area.width*0.5f), (area.y * Screen.height) - (area.height*0.5f), (area.width * Screen.width) - (area.width*0.5f), area.height * Screen.height - area.height*0.5f);
		boxNormalized = new Rect((box.x * Screen.width) - (box.width*0.5f), (box.y * Screen.height) - (box.height*0.5f), (box.width * Screen.width) - (box.width*0.5f), box.height * Screen.height - box.height*0.5f);
		
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup (areaNormalized);
		
		if(GUI.Button(boxNormalized, "$"+price.ToString("n0"))) {
			
			// do nothing for this one.
			
		}
		

		GUI.EndGroup ();
	}
}
