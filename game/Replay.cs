/*
 * Wraps Everyplay screen recording and keeps one persistent instance. Start waits before checking
 * device support. That check decides whether replays are offered to the user and, from a saved
 * toggle, whether they are enabled. The recording, playback and pause methods do nothing unless
 * both flags are set.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Replay : MonoBehaviour
{
	private bool replayIsEnabled;

	private bool replayVisibleToUser;

	private bool isLowMemoryDevice = true;

	private int maxMinutes = 5;

	private bool disableSingleCore = true;

	private GameVars gameVars;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual IEnumerator Start()
	{
		// Duplicates are removed here rather than in Awake, so an extra copy lives until its Start
		// runs.
		if (GameObject.FindGameObjectsWithTag("Replay").Length > 1)
		{
			UnityEngine.Object.Destroy(gameObject);
			yield break;
		}
		yield return new WaitForSeconds(2.85f);
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		// If support is not reported on the first check, it is checked once more 6.85 seconds
		// later, 9.7 seconds after Start began. No further retries follow.
		if (!StartupCheck())
		{
			yield return new WaitForSeconds(6.85f);
			StartupCheck();
		}
	}

	private bool StartupCheck()
	{
		int result;
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && Everyplay.IsSupported() && Everyplay.IsRecordingSupported())
		{
			replayVisibleToUser = true;
			// Support alone only makes replays visible; recording is switched on only when the
			// saved toggle equals 1.
			if (PlayerPrefs.GetInt(ReplayToggle.ON_PREF_KEY) == 1)
			{
				EnableReplay();
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	public virtual void EnableReplay()
	{
		replayIsEnabled = true;
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null))
		{
			// Caps each recording at maxMinutes, which is 5.
			Everyplay.SetMaxRecordingMinutesLength(maxMinutes);
		}
	}

	public virtual void DisableReplay()
	{
		replayIsEnabled = false;
	}

	public virtual bool ReplayIsEnabled()
	{
		return replayIsEnabled;
	}

	public virtual bool ReplayIsVisibleToUser()
	{
		return replayVisibleToUser;
	}

	public virtual void PlayLastRecording()
	{
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && replayIsEnabled && replayVisibleToUser)
		{
			Everyplay.PlayLastRecording();
		}
	}

	public virtual bool IsSupported()
	{
		return !RuntimeServices.EqualityOperator(typeof(Everyplay), null) && Everyplay.IsSupported();
	}

	public virtual void ShowReplays()
	{
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null))
		{
			Everyplay.ShowWithPath("/feed/game");
		}
	}

	public virtual IEnumerator StartRecording()
	{
		// This runs as a coroutine, so metadata is attached 5 seconds after recording starts.
		// Round 3 is labeled CHAMPIONSHIP instead of its display name.
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && replayIsEnabled && replayVisibleToUser)
		{
			Everyplay.StartRecording();
			yield return new WaitForSeconds(5f);
			Everyplay.SetMetadata("Tournament", gameVars.currentStage.name);
			string roundName = string.Empty;
			if (gameVars.currentStage.currentRound == 3)
			{
				roundName = "CHAMPIONSHIP";
			}
			else
			{
				roundName = gameVars.currentStage.GetCurrentRoundDisplayName();
			}
			Everyplay.SetMetadata("Round", roundName);
		}
	}

	public virtual void StopRecording()
	{
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && replayIsEnabled && replayVisibleToUser)
		{
			Everyplay.StopRecording();
		}
	}

	public virtual void PauseRecording()
	{
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && replayIsEnabled && replayVisibleToUser)
		{
			Everyplay.PauseRecording();
		}
	}

	public virtual void ResumeRecording()
	{
		if (!RuntimeServices.EqualityOperator(typeof(Everyplay), null) && replayIsEnabled && replayVisibleToUser)
		{
			Everyplay.ResumeRecording();
		}
	}

	public virtual void Update()
	{
	}
}
