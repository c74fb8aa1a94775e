/*
 * Draws the same fractional, optionally rotated box as BoxBackground, and pulses the box text when
 * FreeAgents.ReternerExists returns false at Start. That check runs only once, so glow keeps its
 * value for the component's life. The pulse writes its alpha into the skin's shared box style, so
 * the else branch restores full alpha on every frame.
 */
using System;
using UnityEngine;

public class BoxBackgroundUpgradeReturner : MonoBehaviour {
	public GUISkin guiSkin;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public float rotation;
	private Vector2 pivotPoint;

	public string text;
	public float fontSize;
	
	private bool glow;

	public void Start() {
		if(rotation == 270.0f)
		{
			areaNormalized = NormalizeForRotated(area);
			boxNormalized = NormalizeForRotated(box);
		}else
		{
			areaNormalized = Utils.Normalize(area);
			boxNormalized = Utils.Normalize(box);			
		}
		
		float size = fontSize;
		if(size==0)
			size = 0.025f;
		
		// This size is written into the skin's box style, so it applies to every box drawn with
		// this skin.
		guiSkin.GetStyle("box").fontSize = (int)(size * Screen.width);
		
		if(!FreeAgents.ReternerExists())
			glow = true;
		else
			glow = false; 
	}
	
	public void Update() {
	}
	
	public void OnGUI() {
	
		if(rotation == 270.0f)
		{
			areaNormalized = NormalizeForRotated(area);
			boxNormalized = NormalizeForRotated(box);
		}else
		{
			areaNormalized = Utils.Normalize(area);
			boxNormalized = Utils.Normalize(box);			
		}
		GUI.skin = guiSkin;
		GUI.depth = 999;
		
		GUI.BeginGroup (areaNormalized);
		
		if(rotation != 0)
		{
			pivotPoint = new Vector2(boxNormalized.x, boxNormalized.y);
			GUIUtility.RotateAroundPivot(rotation, pivotPoint);
		}
		
		if(glow)
		{
			// Alpha follows |sin(12t)|, a full fade cycle every pi/12 seconds, about 0.26. At t =
			// 0.1 the text is about 93% opaque.
			float a = Mathf.Abs(Mathf.Sin(Time.time * 12));
			Color color = guiSkin.GetStyle("box").normal.textColor;
			color.a = a;
			guiSkin.GetStyle("box").normal.textColor = color;
		}else
		{
			Color color2 = guiSkin.GetStyle("box").normal.textColor;
			color2.a = 1;
			guiSkin.GetStyle("box").normal.textColor = color2;	
		}

		GUI.Box(boxNormalized, text);
		
		GUI.EndGroup ();
	}
	
	public Rect NormalizeForRotated(Rect box)
	{
		Rect tmpRect;
		// Newbox is rotating from top left
		
		tmpRect = new Rect(((box.x * Screen.width) - (box.width/2)), ((box.y * Screen.height) - (box.height*0.5f)), (( box.height * Screen.height) - (box.height*0.5f)), (( box.width * Screen.width) - (box.width*0.5f)));
		
		return tmpRect;
	}
}
