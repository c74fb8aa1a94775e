/*
 * Static helpers that pass purchase, resource, progression, design and error events to
 * GameAnalytics. All but the error events also store a short label for the action in PlayerPrefs
 * under LAST_ACTION. The purchase, resource and progression helpers then call RecordActionAsFirst.
 * When the RECORD_NEXT_ACTION flag is 1, it reports that label once as a design event, with the
 * current stage number as its value. The label has to be written before RecordActionAsFirst runs,
 * because it reads LAST_ACTION back from PlayerPrefs.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class AnalyticsCaller : MonoBehaviour {
	public AnalyticsCaller() {

	}
	// Use this for initialization
	void Start () {
	
	}
	
	public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature){
		GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);

		// The label joins a prefix and the cart type; for example, cartType "shop" gives
		// "iapshop".
		PlayerPrefs.SetString("LAST_ACTION","iap" + cartType);
		RecordActionAsFirst();
	}
	
	public static void NewResourceEventSourceCash(int amount, string itemType, string itemId){
		// Source means cash the player gains; the sink helper below uses the same "gameCash"
		// currency for cash the player spends.
		GA_Resource.GAResourceFlowType flowtype = GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource;
		string currency = "gameCash";
		GameAnalytics.NewResourceEvent(flowtype, currency, amount, itemType, itemId);

		// The label is built from itemType only; itemId is sent to GameAnalytics but is not
		// stored.
		PlayerPrefs.SetString("LAST_ACTION","source" + itemType);
		RecordActionAsFirst();
	}

	public static void NewResourceEventSinkCash(int amount, string itemType, string itemId){
		GA_Resource.GAResourceFlowType flowtype = GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink;
		string currency = "gameCash";
		GameAnalytics.NewResourceEvent(flowtype, currency, amount, itemType, itemId);
		PlayerPrefs.SetString("LAST_ACTION","sink" + itemType);
		RecordActionAsFirst();
	}
	
	public static void NewProgressionEventStart(string progression01, string progression02, string progression03, int score){
		GA_Progression.GAProgressionStatus progresstype = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
		GameAnalytics.NewProgressionEvent(progresstype, progression01, progression02, progression03, score);

		PlayerPrefs.SetString("LAST_ACTION","LevelStart");
		RecordActionAsFirst();
	}
	
	public static void NewProgressionEventComplete(string progression01, string progression02, string progression03, int score){
		GA_Progression.GAProgressionStatus progresstype = GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
		GameAnalytics.NewProgressionEvent(progresstype, progression01, progression02, progression03, score);

		PlayerPrefs.SetString("LAST_ACTION","LevelComplete");
		RecordActionAsFirst();
	}
	
	public static void NewProgressionEventFail(string progression01, string progression02, string progression03, int score){
		GA_Progression.GAProgressionStatus progresstype = GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
		GameAnalytics.NewProgressionEvent(progresstype, progression01, progression02, progression03, score);

		PlayerPrefs.SetString("LAST_ACTION","LevelFail");
		RecordActionAsFirst();
	}
	
	/// <summary>
	/// eventValue defaults to 0, so callers can send a design event that has only a name.
	/// </summary>
	public static void NewDesignEvent(string eventName, float eventValue = 0){
		GameAnalytics.NewDesignEvent(eventName, eventValue);

		// This does not call RecordActionAsFirst, so when RecordActionAsFirst calls back into here
		// there is no recursion. The side effect is that after a recording, LAST_ACTION holds the
		// "LastAction:..." name.
		PlayerPrefs.SetString("LAST_ACTION",eventName);
	}
	
	/// <summary>
	/// Error and warning events leave LAST_ACTION and the recording flag unchanged.
	/// </summary>
	public static void NewErrorEventError(string message){
		GA_Error.GAErrorSeverity severity = GA_Error.GAErrorSeverity.GAErrorSeverityError;
		GameAnalytics.NewErrorEvent(severity, message);
	}
	
	public static void NewErrorEventWarning(string message){
		GA_Error.GAErrorSeverity severity = GA_Error.GAErrorSeverity.GAErrorSeverityWarning;
		GameAnalytics.NewErrorEvent(severity, message);
	}

	static void RecordActionAsFirst(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so nothing is recorded until something
		// stores 1 under this key.
		if (PlayerPrefs.GetInt("RECORD_NEXT_ACTION") == 1){
			string lastAction = PlayerPrefs.GetString("LAST_ACTION");
			int currentStageNum = PlayerPrefs.GetInt("CURRENT_STAGE_NUM");
			// Example: the flag is 1, the stage is 3 and the last action was "LevelStart". This
			// sends the design event "LastAction:LevelStart" with value 3, converted to float.
			NewDesignEvent("LastAction:" + lastAction, currentStageNum);
			// Clearing the flag means only the first qualifying action after the flag was set is
			// reported.
			PlayerPrefs.SetInt("RECORD_NEXT_ACTION",0);
		}
	}
}
