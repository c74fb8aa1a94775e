/*
 * Draws an empty skinned box, kept only on Thursdays and Saturdays by the local clock; on other
 * days Start destroys the object. Update re-normalizes the rects every frame.
 */
using UnityEngine;
using System;
using System.Globalization;

public class SaleIcon : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private bool onSale;
	
	public void Start () {
		//Normalize values
		areaNormalized=Utils.Normalize(area);
		boxNormalized=Utils.Normalize(box);
		
		// Using the invariant culture keeps "ddd" as English abbreviations under any locale.
		string day=DateTime.Now.ToString("ddd", CultureInfo.InvariantCulture);
		if (day=="Thu" || day=="Sat")
			onSale=true;
		if (!onSale)
			Destroy(gameObject);
	}
	
	public void Update () {
		areaNormalized=Utils.Normalize(area);
		boxNormalized=Utils.Normalize(box);
	}
	
	public void OnGUI(){
		//Force GUI skin from frame to frame
		GUI.depth=-2;
		GUI.skin=guiSkin;
		
		//Begin GUI definition
		GUI.BeginGroup(areaNormalized);
		
		//Draw Box
		GUI.Box(new Rect(boxNormalized.x, boxNormalized.y, boxNormalized.width, boxNormalized.height), "");
		
		GUI.EndGroup();
	}		
	
}
