/*
 * Runs once at startup. On the first launch it rolls two stored on/off flags and reports them to
 * analytics. It then applies the saved sound-off setting, registers a notification callback, and
 * loads the Home scene while holding its activation for one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LoadApp : MonoBehaviour{
	public GameObject popupCashBoxPrefab;
		
	
	public virtual IEnumerator Start (){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes this branch.
		// The key is set to 1 further down, so the branch runs only once per install.
		if( PlayerPrefs.GetInt( "FIRST_APP_LAUNCH" ) == 0 ) 
		{
			// Integer Range(0, 100) yields 0..99, so 95 of the 100 values turn ads on and 5 turn
			// them off. The result is stored so later launches keep the same choice.
			if( UnityEngine.Random.Range(0, 100) >= 5)
			{
				FlurryAnalytics.Instance().LogEvent("ADS_ON");			
				AnalyticsCaller.NewDesignEvent("AdsOn");	
				PlayerPrefs.SetInt( "ADS_OFF",  0 );   
			}
			else
			{
				FlurryAnalytics.Instance().LogEvent("ADS_OFF");			
				AnalyticsCaller.NewDesignEvent("AdsOff");	
				PlayerPrefs.SetInt( "ADS_OFF",  1 );   
			}
			
			// Same 95-to-5 split as the ads flag, rolled independently of it.
			if(UnityEngine.Random.Range(0, 100) >= 5)
			{
                FlurryAnalytics.Instance().LogEvent("STAR_REQ_ON");			
				AnalyticsCaller.NewDesignEvent("StarReqOn");
                PlayerPrefs.SetInt( "STAR_REQ_OFF",  0 );   
            }
			else
			{
                FlurryAnalytics.Instance().LogEvent("STAR_REQ_OFF");			
				AnalyticsCaller.NewDesignEvent("StarReqOff");
                PlayerPrefs.SetInt( "STAR_REQ_OFF",  1 );   
            }
			
			FlurryAnalytics.Instance().LogEvent("FIRST_APP_LAUNCH");			
			AnalyticsCaller.NewDesignEvent("FirstAppLaunch");			
			          
			PlayerPrefs.SetInt( "FIRST_APP_LAUNCH",  1 );  
            // Setting this together with the first-launch key means the MigratedToGA event below
            // fires only for installs that already had FIRST_APP_LAUNCH set without this key.
            PlayerPrefs.SetInt( "IS_MIGRATED_TO_GAME_ANALYTICS", 1);			
            ButtonRestorePurchases.RestoreFromCloud();
		} else if(PlayerPrefs.GetInt("IS_MIGRATED_TO_GAME_ANALYTICS") == 0) {	
            AnalyticsCaller.NewDesignEvent("MigratedToGA");			
            PlayerPrefs.SetInt("IS_MIGRATED_TO_GAME_ANALYTICS", 1);
		}
		
		// Applies the saved sound-off choice before any scene starts playing audio.
		if( PlayerPrefs.GetInt( SoundToggle.SOUND_OFF_PREF_KEY ) == 1 ) 
		{
			AudioListener.pause = true;
            AudioListener.volume = 0;
		}
        
        bool autoRegister = false;
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification, autoRegister);   

		// The scene keeps loading in the background, but with activation held back Home cannot
		// appear before the one-second wait ends.
		AsyncOperation async = Application.LoadLevelAsync( "Home" );
		async.allowSceneActivation = false;	
		yield return new WaitForSeconds (1.0f);
		async.allowSceneActivation = true;
	}

    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
    }
}
