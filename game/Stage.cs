/*
 * Holds one tournament stage's settings and its progress in PlayerPrefs: stars per round,
 * completion count, current round and whether it has been shown. Keys are the static prefixes plus
 * num, so each stage's values stay separate. CompleteRound advances or resets the round after a
 * game and completes the stage after its last enemy. ScoreBoard calls PersistToRoundOne when a
 * game is lost on the clock.
 */
using System;
using UnityEngine;

[Serializable]
public class Stage
{
	public Stage() //constructor
	{
		name = string.Empty;
		prize = 500;
		currentRound = 1;
		enemyNames = new UnityScript.Lang.Array();
		enemyMaterials = new UnityScript.Lang.Array();
		googleAchievementId = string.Empty;
		googleLeaderboardId = string.Empty;
		gamecenterAchievementId = string.Empty;
		gamecenterLeaderboardId = string.Empty;
	}
		
	public int num;
	public string name;
	public int prize;
	public bool isTutorial;
	public bool completed;
	public int numCompleted;
	public bool locked;
	public int currentRound;
	public bool isNew;
	public int starReq;
	public bool gotStarRound1;
	public bool gotStarRound2;
	public bool gotStarRound3;
	/// <summary>
	/// Names and materials per round; the length of enemyNames sets how many wins complete the
	/// stage.
	/// </summary>
	public UnityScript.Lang.Array enemyNames;
	public UnityScript.Lang.Array enemyMaterials;
	public string googleAchievementId;
	public string googleLeaderboardId;
	public string gamecenterAchievementId;
	public string gamecenterLeaderboardId;
	public bool isDummy;
	
	[NonSerialized]
	public static string STAGE_COMPLETED_KEY = "STAGE_COMPLETED_";
	[NonSerialized]
	public static string STAGE_CURRENT_ROUND_KEY = "STAGE_CURRENT_ROUND_";
	[NonSerialized]
	public static string STAGE_ROUND_STAR_KEY = "STAGE_ROUND_STAR_";
	
	/// <summary>
	/// Stages 1 and up read their three round stars, and unlocked ones add to the static Stages
	/// totals. Unset keys read as 0, so missing data counts as no star and as not yet shown.
	/// </summary>
	public virtual void  LoadPersistedData()
	{
		//not tutorial
		if (num >= 1)
		{
			gotStarRound1 = PlayerPrefs.GetInt(this.GetStarKeyForRound(1)) > 0;
			gotStarRound2 = PlayerPrefs.GetInt(this.GetStarKeyForRound(2)) > 0;
			gotStarRound3 = PlayerPrefs.GetInt(this.GetStarKeyForRound(3)) > 0;
			
			if (locked == false)
			{
				if (gotStarRound1)
					Stages.totalStarsGot++;
				else
					Stages.totalStarsMissed++;
				
				if (gotStarRound2)
					Stages.totalStarsGot++;
				else
					Stages.totalStarsMissed++;
				
				if (gotStarRound3)
					Stages.totalStarsGot++;
				else
					Stages.totalStarsMissed++;
			}
		}
		
		numCompleted = PlayerPrefs.GetInt(Stage.STAGE_COMPLETED_KEY + num);
		completed = numCompleted >= 1;
		isNew = PlayerPrefs.GetInt("SHOWED_STAGE_" + num) == 0;
	}
	
	public virtual int  GetStoredCurrentRound()
	{
		// An unset key reads as 0 and is treated as round 1.
		int roundNum = PlayerPrefs.GetInt(Stage.STAGE_CURRENT_ROUND_KEY + num);
		
		if (roundNum == 0)
			roundNum = 1;
		
		return roundNum;
	}
	
	public virtual void  CompleteRound(bool wonGame, bool gotStar)
	{
		if (wonGame)
		{			
			if (gotStar)
				PlayerPrefs.SetInt(GetStarKeyForRound(currentRound), 1);
			
			// With three enemy names, winning round 3 completes the stage and restarts at round 1;
			// any loss also goes back to round 1.
			if (currentRound >= enemyNames.length)
			{
				CompleteStage();
				currentRound = 1;	
			}
			else
				currentRound++;
		} 
		else
			currentRound = 1;
		
		// The stage counts as shown once any round has been played.
		PlayerPrefs.SetInt("SHOWED_STAGE_" + num, 1);
		isNew = false;
		
		//always update current round.
		PlayerPrefs.SetInt(Stage.STAGE_CURRENT_ROUND_KEY + num, currentRound);
	}
	
	public virtual void  PersistToRoundOne()
	{
		PlayerPrefs.SetInt(Stage.STAGE_CURRENT_ROUND_KEY + num, 1);
	}
	
	/// <summary>
	/// Jumps straight to round 3 and loads the Matchup scene.
	/// </summary>
	public virtual void  RedoChamp()
	{
		currentRound = 3;
		PlayerPrefs.SetInt(Stage.STAGE_CURRENT_ROUND_KEY + num, currentRound);
		Application.LoadLevel("Matchup");
	}
			
	public virtual string  GetCurrentRoundDisplayName()
	{
		return GetRoundDisplayName(currentRound);
	}
	
	/// <summary>
	/// Any round other than 2 or 3 shows QUARTERFINALS.
	/// </summary>
	public virtual string  GetRoundDisplayName(int r)
	{
		if (r == 3)
			return "CHAMPIONSHIP";
		else if (r == 2)
			return "SEMIFINALS";
		else
			return "QUARTERFINALS";
	}
	
	private void  CompleteStage()
	{
		completed = true;	

		// Counts completions, and the analytics event fires only on the first, padded to two
		// digits as in "COMPLETED_STAGE_04".
		numCompleted = PlayerPrefs.GetInt(Stage.STAGE_COMPLETED_KEY + num) + 1;
		PlayerPrefs.SetInt(Stage.STAGE_COMPLETED_KEY + num, numCompleted);

		if (numCompleted == 1) {
			string eventId = "COMPLETED_STAGE_";
			
			if (num < 10)
				eventId += "0";
			
			FlurryAnalytics.Instance().LogEvent(eventId + num);
		}
	}
	
	/// <summary>
	/// For example, stage 4 round 2 gives "STAGE_ROUND_STAR_4_2".
	/// </summary>
	private string  GetStarKeyForRound(int r)
	{
		return Stage.STAGE_ROUND_STAR_KEY + num + "_" + r;
	}
}
