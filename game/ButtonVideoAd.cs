/*
 * Draws a pulsing reward button when the AdMediation object found at Start reports a rewarded
 * video available. The button shows the stored prize; clicking it logs analytics, asks AdMediation
 * to play the video and switches to a fixed "NICE JOB!" label. SetToHidden stops all drawing.
 */
using UnityEngine;

public class ButtonVideoAd : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect box;
	private Rect boxNormalized;

	public Texture icon;
	private int cashValue;
	/// <summary>
	/// AdMediation.ReqVid skips fetching below this prize, and here the button is drawn only when
	/// the prize reaches it.
	/// </summary>
	public static int MIN_FOR_VID = 50;
	private GameObject gameVarsObject;
	private bool clicked;

	private string txt = "$";
	private bool visible = true;

	/// <summary>
	/// Set the first time the available button is drawn, so the show events go out once per
	/// component.
	/// </summary>
	private bool loggedVungleShow;

	private AdMediation _adMediation;

	void Start () 
	{
        boxNormalized = Normalize(box);
		// Read once, so later prize changes don't update the label.
		cashValue = PlayerPrefs.GetInt("vunglePrize");

		GameObject adMediationObject = GameObject.Find( "AdMediation" );
		if ( adMediationObject != null ) {
			_adMediation = (AdMediation)adMediationObject.GetComponent( "AdMediation" );
		}
	}

	void OnEnable ()
	{
		
	}

	public void SetToHidden ()
	{
		visible = false;
	}

	void OnGUI()
	{
		if ( _adMediation == null ) {
			return;
		}
		
		GUI.skin = this.guiSkin;

		if (cashValue >= MIN_FOR_VID && visible)
		{
			if(!clicked)
			{

				if ( _adMediation.IsVidAvail() ) {

					if ( !loggedVungleShow ) {
						loggedVungleShow = true; //only log the chance once
						FlurryAnalytics.Instance().LogEvent("SHOWED_VUNGLE_BUTTON");
						string levelName = Application.loadedLevelName; //?Get scene name
						AnalyticsCaller.NewDesignEvent ( "VideoAdButton:ShowButton:" + levelName, cashValue );							
					}
					
					Color colorBox = GUI.color;
					// Alpha follows |sin(2t)|, raised to at least 0.5; at t = 0 it becomes 0.5.
					colorBox.a = Mathf.Abs( Mathf.Sin( Time.time * 2 ) );
					if ( colorBox.a < 0.5f ) {
						colorBox.a = 0.5f;
					}
					
					GUI.color = colorBox;
					
					if ( GUI.Button(boxNormalized, new GUIContent(txt+cashValue, icon), "buttonGetCash" ))
					{
						FlurryAnalytics.Instance().LogEvent("CLICKED_WATCH_VIDEO");
						string levelName = Application.loadedLevelName; //?Get scene name
						AnalyticsCaller.NewDesignEvent ( "VideoAdButton:ClickedButton:" + levelName, cashValue );		
						_adMediation.PlayVid();
						clicked = true;
					}
				}
				else
				{

				}

			}
			else
			{
				// Nothing in this class resets clicked, so this label stays.
				if(GUI.Button(boxNormalized, new GUIContent("NICE JOB!", icon)))
				{

				}
			}

		}
		
	}
	
	
	/// <summary>
	/// Scales x, y, width and height by screen size, then subtracts half the raw width or height.
	/// </summary>
	Rect Normalize(Rect box)
	{
		return new Rect(
			box.x*Screen.width - box.width/2, 
			box.y*Screen.height - box.height/2, 
			box.width*Screen.width - box.width/2, 
			box.height*Screen.height - box.height/2);
	}
}
