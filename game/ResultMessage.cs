/*
 * Shows a message box that drops into place, lingers, then drifts down while fading out. Start
 * sets the target a quarter of the screen height below the starting spot and scales speeds and
 * font sizes to the screen. Update advances a timer, position and alpha. OnGUI draws the box with
 * that alpha, using the "bad" style when bad is set.
 */
using UnityEngine;

public class ResultMessage : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect message;
	private Rect messageNormalized;
	public string textMessage;
	public bool bad;
	
	//time_message
	private float showTime=2;
	private float seconds;
	
	//Movement
	private float alpha=-0.8f;
	private Rect destinationAreaNormalized;
	private float startSpeed;
	private float endSpeed;
	
	public void Start () {
		//Normalize values
		areaNormalized=Utils.Normalize(area);
		messageNormalized=Utils.Normalize(message);
		
		destinationAreaNormalized=Utils.Normalize(area);
		destinationAreaNormalized.y+=Screen.height*0.25f;
				
		startSpeed=1.15f*Screen.height;
		endSpeed=0.15f*Screen.height;
		
		//Set Sizes
		guiSkin.GetStyle("box").fontSize=(int)(0.115f*Screen.width);
		guiSkin.GetStyle("bad").fontSize=(int)(0.075f*Screen.width);
	}
	
	public void Update () {
		seconds+=Time.deltaTime;
		// For example, at Screen.height 800 the drop is 200 px at 920 px/s, which takes about 0.22
		// s. After showTime (2 s) the box drifts on at 120 px/s.
		if (areaNormalized.y<destinationAreaNormalized.y)
			areaNormalized.y+=startSpeed*Time.deltaTime;
		else if(seconds>showTime)
			areaNormalized.y+=endSpeed*Time.deltaTime;
		
		// Alpha starts at -0.8, so the box stays hidden (clamped to 0 below) for about 0.12 s at
		// 6.5 per second. After 2 s it falls by 5.5 per second.
		if (seconds<showTime && alpha<1)
			alpha+=6.5f*Time.deltaTime;
		else if (seconds>showTime)
			alpha-=5.5f*Time.deltaTime;
		
	}
	
	public void OnGUI(){
		//Force GUI skin from frame to frame
		GUI.skin=guiSkin;
		
		//Begin GUI definition
		GUI.BeginGroup(areaNormalized);
		
		//Set GUI Alpha
		Color guiColor=GUI.color;
		if(alpha<0)
			guiColor.a=0;
		else
			guiColor.a=alpha;
		GUI.color=guiColor;
		
		//Message
		if (bad){
			GUI.Box(new Rect(messageNormalized.x, messageNormalized.y, messageNormalized.width, messageNormalized.height), textMessage, "bad");
		}
		else{
			GUI.Box(new Rect(messageNormalized.x, messageNormalized.y, messageNormalized.width, messageNormalized.height), textMessage);
		}
		
		GUI.EndGroup();
	}		
	
}
