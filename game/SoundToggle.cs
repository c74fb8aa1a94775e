/*
 * Draws one button that toggles either music or all sound, depending on musicToggle. Music state
 * lives in the MUSIC_OFF preference and is applied by sending StartMusic or StopMusic to the
 * object named Music. Sound state is AudioListener.pause itself, with SOUND_OFF written alongside
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundToggle : MonoBehaviour
{
	/// <summary>
	/// musicToggle picks which setting the button controls, and inGameplay raises it above other
	/// GUI.
	/// </summary>
	public bool musicToggle;
	public bool inGameplay;
	
	public GUISkin guiSkin;
	public Rect area = default(Rect);
	private Rect areaNormalized = default(Rect);
	public Rect box = default(Rect);
	private Rect boxNormalized = default(Rect);
	
	private string txt;
	
	[NonSerialized]
	public static string SOUND_OFF_PREF_KEY = "SOUND_OFF";
	[NonSerialized]
	public static string MUSIC_OFF_PREF_KEY = "MUSIC_OFF";
	
	/// <summary>
	/// Each label shows the state the button currently reports, so "onMsg" reads ON.
	/// </summary>
	private string onMsg = "SOUND: ON";
	private string offMsg = "SOUND: OFF";
	
	public virtual void  Start()
	{
		if (musicToggle)
		{
			onMsg = "MUSIC: ON";
			offMsg = "MUSIC: OFF";
		}
		else
		{
			onMsg = "SOUND: ON";
			offMsg = "SOUND: OFF";
		}
		
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		// The music label reads the preference, while the sound label reads the live listener
		// pause state rather than SOUND_OFF.
		if (musicToggle)
		{
			if (PlayerPrefs.GetInt(SoundToggle.MUSIC_OFF_PREF_KEY) == 1)
				txt = offMsg;
			else
				txt = onMsg;
		} 
		else
		{
			if (AudioListener.pause == true)
				txt = offMsg;
			else
				txt = onMsg;
		}
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnGUI()
	{
		GUI.skin = guiSkin;
		
		// A lower depth draws this button in front of other GUI during play.
		if (inGameplay == true)
			GUI.depth = -101;
		
		GUI.BeginGroup(areaNormalized);
	
		if (GUI.Button(boxNormalized, txt))
		{
			if (musicToggle)
			{
				if (PlayerPrefs.GetInt(SoundToggle.MUSIC_OFF_PREF_KEY) == 1)
				{
					txt = onMsg;
					PlayerPrefs.SetInt(SoundToggle.MUSIC_OFF_PREF_KEY, 0);
					// Needs an object named Music in the scene.
					GameObject.Find("Music").SendMessage("StartMusic");
				}
				else
				{
					txt = offMsg;
					PlayerPrefs.SetInt(SoundToggle.MUSIC_OFF_PREF_KEY, 1);
					GameObject.Find("Music").SendMessage("StopMusic");
				}
			}
			else
			{
				if (AudioListener.pause == true)
				{
					txt = onMsg;
					AudioListener.pause = false;
					// Volume is zeroed together with the pause and restored to full on resume.
					AudioListener.volume = 1.0f;					
					PlayerPrefs.SetInt(SoundToggle.SOUND_OFF_PREF_KEY, 0);
				}
				else
				{	
					txt = offMsg;
					AudioListener.pause = true;
					AudioListener.volume = 0;
					PlayerPrefs.SetInt(SoundToggle.SOUND_OFF_PREF_KEY, 1);
				}
			}
		}
		
		GUI.EndGroup();
	}
}
