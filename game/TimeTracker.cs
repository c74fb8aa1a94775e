/*
 * Measures the gap since the previous launch using a timestamp kept in PlayerPrefs. After 30 or
 * more days away it reports the last recorded action and stage to analytics and raises a flag,
 * then stores the current time for the next launch.
 */
using System;
using UnityEngine;
using System.Text;

public class TimeTracker : MonoBehaviour {

	private DateTime currentDate;
	private DateTime oldDate;

	// Use this for initialization
	void Start () {
		currentDate = System.DateTime.Now;
		String dateString = PlayerPrefs.GetString("TIME_OF_LAST_PLAY");
		// GetString returns an empty string for a missing key, so a first launch skips the check.
		if (dateString != null && dateString != String.Empty) {

			Int64 oldDateBinary = Convert.ToInt64(dateString);		
			oldDate = DateTime.FromBinary(oldDateBinary);		

			System.TimeSpan diff = currentDate.Subtract(oldDate);	

			if (diff.Days >= 30) {

				String lastAction = PlayerPrefs.GetString ("LAST_ACTION");
				if (lastAction == null || lastAction == String.Empty) {
					lastAction = "None";
				}
				int currentStageNum = PlayerPrefs.GetInt("CURRENT_STAGE_NUM");


				AnalyticsCaller.NewDesignEvent("LastAction:" + lastAction, currentStageNum);
				String[] parms = { "CURRENT_STAGE_NUM:" + currentStageNum 
									+ String.Empty, 
								"days:" + diff.Days };
				FlurryAnalytics.Instance().LogEvent("FIRST_OPEN_IN_OVER_3_DAYS", parms, false);


				PlayerPrefs.SetInt("RECORD_NEXT_ACTION", 1);
			}
		}
		PlayerPrefs.SetString ("TIME_OF_LAST_PLAY", DateTime.Now.ToBinary ().ToString ());
	}
}
