using UnityEngine;
using Heyzap;

public class AdMediation : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect box;
	private Rect boxNormalized;
	private string msgText = "REWARDED";
	private float _vidMsgTimeLength = 2.0f;
	private float _vidMsgTimer = 2.0f;
	private float _currentAudioVolume;

	/// <summary>
	/// Only one AdMediation object may live across scene loads; a second copy found on load
	/// destroys itself.
	/// </summary>
	void Awake() {
		if ( GameObject.FindGameObjectsWithTag("AdMediation").Length > 1 ) {
			Destroy( gameObject );
		} else {
			DontDestroyOnLoad( transform.gameObject );
		}
	}

	void Start () 
	{

        boxNormalized = Normalize(box);
        guiSkin.GetStyle("box").fontSize = (int)(.08f * Screen.width);
		_currentAudioVolume = AudioListener.volume;
		
		HeyzapAds.Start( "YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING );

		SetVidListener();
		
		SetIntListener();
		
		// The three counters default to 0 when unset, so a new player has 0 games and gets no
		// video fetch.
		int totalGames = PlayerPrefs.GetInt("totalWins") + PlayerPrefs.GetInt("totalForfeits") + PlayerPrefs.GetInt("totalLosses");
				
		if ( totalGames >= 10 ) {

			// Values below 100 are replaced with a prize between 350 and 549 (Random.Range with
			// ints excludes 200), e.g. 350 + 127 = 477.
			if ( PlayerPrefs.GetInt("vunglePrize") < 100 ) {
				PlayerPrefs.SetInt( "vunglePrize", 350 + Random.Range( 0, 200 ) );
			}

			// Automatic fetching is disabled at start, so no rewarded video loads unless this runs
			// or ReqVid is called later.
			ReqVid();
		}
							
	}
	

	void OnEnable ()
	{
		
	}
	
	void Update () 
	{
		// The timer stops once it reaches the length; setting it to 0 shows the status message for
		// about 2 seconds.
		if ( _vidMsgTimer < _vidMsgTimeLength ) {
			_vidMsgTimer += Time.deltaTime;
		}
	}

	public void ReqVid ()
	{
		// No fetch when the stored prize is below the button's minimum, since the button would not
		// show then.
		if ( PlayerPrefs.GetInt("vunglePrize") < ButtonVideoAd.MIN_FOR_VID ) {
			return;
		}
		
		HZIncentivizedAd.Fetch();
	}

	public void PlayVid ()
	{	
		// Show is only called when an ad is ready; otherwise the tap does nothing.
		if ( HZIncentivizedAd.IsAvailable() ) {
			HZIncentivizedAd.Show();
		}
	}

	public bool IsVidAvail() {
		return HZIncentivizedAd.IsAvailable();
	}
	
	private void SetVidListener ()
	{
		HZIncentivizedAd.AdDisplayListener listener = delegate( string adState, string adTag ) {
			// Sound is paused on show and only resumed by the complete or incomplete result
			// events.
			if( adState.Equals("show") ) {
				// Called when an ad has been shown.
				AudioListener.pause = true;

			}
			if( adState.Equals("hide") ) {
				// Called when an ad has been hidden from the user.
			}
			if( adState.Equals("click") ) {
				// Called when an ad has been clicked. Use this to record clicks in your game.
				string levelName = Application.loadedLevelName; //?Get scene name
				AnalyticsCaller.NewDesignEvent ( "VideoAdButton:AdClicked:" + levelName, 0.0f );
			}
			if( adState.Equals("failed") ) {
				// Log the failure.
				AnalyticsCaller.NewErrorEventError ( "VideoAdFailedToShow");
			}
			if( adState.Equals("available") ) {
				// Called when the ad is available for your game to show.
			}
			if( adState.Equals("fetch_failed") ) {
				// The ad has failed to be retrieved. Perhaps the user does not have an internet connection, or Heyzap could not find an ad.
			}
			if( adState.Equals("incentivized_result_complete") ) {
				// The user has watched the entire video and should be given a reward.
				AudioListener.pause = false;
				CompletedVid();
			}
			if( adState.Equals("incentivized_result_incomplete") ) {
				// The user did not watch the entire video and should not be given a reward.
				AudioListener.pause = false;
				InCompleteVid();
			}
		};
		
		HZIncentivizedAd.SetDisplayListener( listener );
	}

	public void CompletedVid()
	{
		// video was completed, give credits
		
		msgText = "REWARD RECIEVED!";

		// The prize is read again here, so a value changed since Start is what gets paid.
		int cashValue = PlayerPrefs.GetInt("vunglePrize");
		GameObject gameVarsObject = GameObject.Find("GameVars");
		// Credits are only given if a GameVars object exists in the current scene; otherwise the
		// reward is lost.
		if ( gameVarsObject != null ) {
			gameVarsObject.SendMessage( "AddVungleCredits", cashValue );
		}

		_vidMsgTimer = 0.0f;
	}

	public void InCompleteVid()
	{		
		string levelName = Application.loadedLevelName; //?Get scene name
		AnalyticsCaller.NewDesignEvent ( "VideoAdButton:NotCompleted:" + levelName, 0.0f );	
		msgText = "VIDEO NOT COMPLETED";

		_vidMsgTimer = 0.0f;
	}

	// interstitials
	
	public void ReqInt ()
	{
		HZInterstitialAd.Fetch();
	}
	
	public void ShowInt ()
	{	
		if ( HZInterstitialAd.IsAvailable() ) {

			HZInterstitialAd.Show();
		}
	}
	
	public bool IsIntAvail() {
		return HZInterstitialAd.IsAvailable();
	}
	
	private void SetIntListener ()
	{
		HZInterstitialAd.AdDisplayListener listener = delegate( string adState, string adTag ) {
			// The volume is halved from the level read in Start and restored on hide, only when
			// the SOUND_OFF setting is 0.
			if( adState.Equals("show") ) {
				// Called when an ad has been shown.
				if ( PlayerPrefs.GetInt( "SOUND_OFF" ) == 0 ) {
					AudioListener.volume = _currentAudioVolume * 0.5f;
				}

				FlurryAnalytics.Instance().LogEvent("SHOW_MEDIATED_INT_SUCCESS");
				AnalyticsCaller.NewDesignEvent( "IntAd:TeamConfig:Show", 0.0f );
			}
			if( adState.Equals("hide") ) {
				// Called when an ad has been hidden from the user.
				if ( PlayerPrefs.GetInt( "SOUND_OFF" ) == 0 ) {
					AudioListener.volume = _currentAudioVolume;
				}
				AnalyticsCaller.NewDesignEvent( "IntAd:TeamConfig:Hide", 0.0f );
			}
			if( adState.Equals("click") ) {
				// Called when an ad has been clicked. Use this to record clicks in your game.
				AnalyticsCaller.NewDesignEvent( "IntAd:TeamConfig:AdClicked", 0.0f );
			}
			if( adState.Equals("failed") ) {
				// Log the failure.
				AnalyticsCaller.NewErrorEventError ( "IntAdFailedToShow");
			}
			if( adState.Equals("available") ) {
				// Called when the ad is available for your game to show.
			}
			if( adState.Equals("fetch_failed") ) {
				// The ad has failed to be retrieved. Perhaps the user does not have an internet connection, or Heyzap could not find an ad.
			}
			if( adState.Equals("audio_starting") ) {
				// Called before the SDK plays an audio ad.
				AudioListener.pause = true; // Pause your game here (sound, action, etc.)
			}
			if( adState.Equals("audio_finished") ) {
				// Called after the SDK has played an audio ad.
				AudioListener.pause = false; // Un-pause your game here.
			}
		};
		
		HZInterstitialAd.SetDisplayListener( listener );
	}




	/// <summary>
	/// Fractional x and y mark the centre, as for every other screen (Utils.Normalize).
	/// </summary>
	Rect Normalize(Rect box)
	{
		return Utils.Normalize(box);
	}

	void OnGUI()
	{
		// A negative depth draws this message above GUI drawn at depth 0.
		GUI.depth = -9;
		GUI.skin = this.guiSkin;
		
		// display message
		if ( _vidMsgTimer < _vidMsgTimeLength ) {
			GUI.Box(boxNormalized, msgText);
		}
	}
}
