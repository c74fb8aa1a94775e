/*
 * Shows a box with the stars earned out of all stars, read from Stages' static counters. The box
 * stays hidden until at least one star is earned.
 */
using UnityEngine;

[System.Serializable]
public class TotalStars : MonoBehaviour
{
	public GUISkin guiSkin;
	public DisplayScrollableStages displayScrollableStages;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	
	public TotalStars() {}
	
	public void Start ()
	{
		// area.x and area.y are scaled by screen size and shifted back by half the raw width and
		// height. For example, x 0.5 with width 100 on an 800-pixel screen gives x = 400 − 50 =
		// 350.
		this.areaNormalized = new Rect(area.x*Screen.width - area.width*0.5f,
			area.y*Screen.height - area.height*0.5f,
			area.width*Screen.width - area.width*0.5f,
			area.height*Screen.height- area.height*0.5f);
		
		this.boxNormalized = new Rect(box.x*Screen.width - box.width*0.5f,
			box.y*Screen.height - box.height*0.5f,
			box.width*Screen.width - box.width*0.5f,
			box.height*Screen.height- box.height*0.5f);
		
		guiSkin.GetStyle("box").fontSize = (int)(0.042f * Screen.width);
	}
	
	public void Update ()
	{
	}
	
	public void OnGUI ()
	{
		GUI.depth = -3;
		GUI.skin = guiSkin;
		//group determines the drawing parameters. We can just adjust the source
		GUI.BeginGroup(areaNormalized);
		
		if(Stages.totalStarsGot > 0)
		{
			string msg = Stages.totalStarsGot + " / " + (Stages.totalStarsGot + Stages.totalStarsMissed);
			
			GUI.Box(boxNormalized, new GUIContent(msg, icon));
		}
		
		GUI.EndGroup();
	}
}
