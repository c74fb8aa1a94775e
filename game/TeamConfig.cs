/*
 * On start, logs a view event, tells a PopupAd object to show its ad if one exists, and applies
 * the saved mute setting.
 */
using UnityEngine;

[System.Serializable]
public class TeamConfig : MonoBehaviour
{
	public TeamConfig() {}
	
	public void Start()
	{
		FlurryAnalytics.Instance().LogEvent("SHOWED_TEAM_CONFIG");
		
		GameObject popupAd = GameObject.Find("PopupAd");
		if(popupAd != null)
		{
			popupAd.SendMessage("ShowAd");
		}
		
		if(PlayerPrefs.GetInt(SoundToggle.SOUND_OFF_PREF_KEY) == 1)
		{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}
		
		// The flag reads 0 until it is set here, so the first-launch event and push registration
		// happen once per install.
		if(PlayerPrefs.GetInt("FIRST_TEAM_CONFIG_LAUNCH") == 0)
		{
			FlurryAnalytics.Instance().LogEvent("FIRST_TEAM_CONFIG_LAUNCH");
			PlayerPrefs.SetInt("FIRST_TEAM_CONFIG_LAUNCH", 1);
			OneSignal.RegisterForPushNotifications();
		}
	}
	
	
	public void Update() {}
}
