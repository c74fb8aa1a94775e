/*
 * Draws one labelled box, optionally rotated, in the immediate-mode GUI. Start and every OnGUI
 * call rebuild the pixel rects from the fractional area and box. A rotation of exactly 270 takes
 * the NormalizeForRotated path, which swaps width and height.
 */
using System;
using UnityEngine;

public class BoxBackground : MonoBehaviour {
	public GUISkin guiSkin;
	
	public Rect area;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public float rotation;
	private Vector2 pivotPoint;

	public string text;
	public float fontSize;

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
		// A fontSize of zero falls back to 2.5% of screen width, e.g. 25 pixels on a
		// 1000-pixel-wide screen.
		if(size==0)
			size = 0.025f;
		
		guiSkin.GetStyle("box").fontSize = (int)(size * Screen.width);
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

		GUI.Box(boxNormalized, text);
		
		GUI.EndGroup ();
	}
	
	/// <summary>
	/// For example, box (0.5, 0.5, 0.2, 0.1) on a 1000x500 screen gives x 499.9, y 249.95, width
	/// 49.95 and height 199.9.
	/// </summary>
	public Rect NormalizeForRotated(Rect box)
	{
		Rect tmpRect;
		// Newbox is rotating from top left
		
		tmpRect = new Rect(((box.x * Screen.width) - (box.width/2)), ((box.y * Screen.height) - (box.height*0.5f)), (( box.height * Screen.height) - (box.height*0.5f)), (( box.width * Screen.width) - (box.width*0.5f)));
		
		return tmpRect;
	}
}
