/*
 * Runs one match scene: Start caches scene objects and, outside stage 0, plays a timed opening
 * before the first kickoff. After that, other objects call the event methods (touchdown, tackle,
 * onside recovery, yard-line crossings, catching the ball), which play sounds, voice-overs and
 * result messages. Each scoring event asks the scoreboard whether the game is over and passes that
 * flag to ReloadKickoff. ReloadKickoff either logs the result and loads the results scene, or
 * resets the field for the next kickoff and resumes replay recording. The stage number sets the
 * behaviour throughout: 0 drops crowd sounds, fades and camera moves, and 999 is logged as a
 * tutorial scrimmage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This attribute ensures GetComponent&lt;AudioSource&gt; in Start finds a source. The looping
/// crowd clip and every one-shot effect share that one source.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameController : MonoBehaviour
{
	public GameObject mainCamera; 
	public GameObject kickoffManager;
	public GameObject scoreBoard;
	public GameObject resultMessage;
	public GameObject popupPause;
	/// <summary>
	/// Only Pause toggles this. ForfeitGame, QuitTutorialSteps and QuitGame clear it and reset
	/// Time.timeScale before they load another scene, because the time scale carries over between
	/// scenes.
	/// </summary>
	public bool isPaused;
	
	//tourney
	public GameObject round1Img;
	public GameObject round2Img;
	public GameObject championshipImg;
	
	//optimization:
	public AudioClip soundTackle;
	public AudioClip soundCheer50Plus;
	public AudioClip soundCheerAverage;
	public AudioClip soundCheerTD;
	public AudioClip soundGotBall;
	public AudioClip soundBrokeTackle;
	
	//final:
	public AudioClip soundCrossed15;
	public AudioClip soundCrossed20;
	public AudioClip soundCrossed50;
	public AudioClip soundCrowdBG;
	public AudioClip soundCrowdCrossed50;
	public AudioClip soundCrowdKickoff01;
	public AudioClip soundCrowdKickoff02;
	public AudioClip soundCrowdSafety;
	public AudioClip soundCrowdTackled20;
	public AudioClip soundCrowdTackled50;
	public AudioClip soundCrowdTackledTD;
	public AudioClip soundBlockersEngaging01;
	public AudioClip soundBlockersEngaging02;
	public AudioClip soundCatchBall;
	public AudioClip soundFireworks01;
 	public AudioClip soundFireworks02;
	public AudioClip soundMissTackle01;
	public AudioClip soundMissTackle02;
	public AudioClip soundMissTackle03;
	public AudioClip soundMissTackle04;
	public AudioClip soundStartSprint;
	public AudioClip soundTackled01;
	public AudioClip soundTackled02;
	public AudioClip soundTackled03;
	public AudioClip soundTackled04;
	public AudioClip soundWhistle01;
	public AudioClip soundWhistle02;
	public AudioClip soundKick;
	public AudioClip soundBounce;
	/// <summary>
	/// These are all assigned in Start before its first yield, so they are set by the end of the
	/// first frame.
	/// </summary>
	private Animation camAnim;
 	private KickoffManager kom;
 	private ScoreBoard sb;
 	private GameVars gameVars;
 	private GameObject popupPauseInstance;
	private Replay replay;
	private AudioSource audioS;
	private MenuSounds menuSounds;
	
	public FieldStar fieldStar;
	/// <summary>
	/// Set the first time the field star is shown, so it appears at most once in this scene.
	/// </summary>
	private bool showedFieldStar;
	
	private VoiceOvers voiceOvers;
	
	public GameObject ballShadow;
	public GameObject fieldEdge;
	
	private GameObject sceneFader;

	IEnumerator Start ()
	{
		//fade from black to clear
		sceneFader = GameObject.Find("SceneFader"); 
		sceneFader.SendMessage("FadeFromBlack");
	
		//cache componentes for faster lookup later
		camAnim = mainCamera.GetComponent(typeof(Animation)) as Animation;
		kom = kickoffManager.GetComponent(typeof(KickoffManager)) as KickoffManager;
		sb = scoreBoard.GetComponent(typeof(ScoreBoard)) as ScoreBoard;
		gameVars = GameObject.Find("GameVars").GetComponent(typeof(GameVars)) as GameVars;
		replay = GameObject.Find("Replay").GetComponent(typeof(Replay)) as Replay;
		voiceOvers = GameObject.Find("VoiceOvers").GetComponent(typeof(VoiceOvers)) as VoiceOvers;
		menuSounds = GameObject.Find("MenuSounds").GetComponent(typeof(MenuSounds)) as MenuSounds;
		audioS = GetComponent<AudioSource>();	
		
		fieldStar.gameObject.SetActive(false);
				
		// In stage 0 only the caching above runs. The tutorial objects stay, and there is no crowd
		// loop or recording start here.
		if(gameVars.currentStage.num > 0)
		{
			GameObject tutorialMessageThin = GameObject.Find("TutorialMessage");
			Destroy(tutorialMessageThin);
			
			GameObject tutorialButtonNext = GameObject.Find("TutorialButtonNext");
			Destroy(tutorialButtonNext);
			
			// Stage 999 shows no round banner. Rounds 1 to 3 each pick one banner prefab, and any
			// other round shows none.
			if(gameVars.currentStage.num != 999)
			{
				if(gameVars.currentStage.currentRound == 1)
					Instantiate(round1Img);

				if(gameVars.currentStage.currentRound == 2)
					Instantiate(round2Img);

				if(gameVars.currentStage.currentRound == 3)
					Instantiate(championshipImg);
			}
			
			//begin game
			audioS.clip = soundCrowdBG;
			audioS.loop = true;
			audioS.Play();
			// Timeline: the crowd loop starts, then the kickoff cheer at 1s, replay recording at
			// 2s, and the blockers sound at 6s.
			yield return new WaitForSeconds(1);
			audioS.PlayOneShot(soundCrowdKickoff01);
			yield return new WaitForSeconds(1);
			StartCoroutine(replay.StartRecording());
			yield return new WaitForSeconds(4);
			audioS.PlayOneShot(soundBlockersEngaging02);
		}
	}
	
	void Update ()
    {
	
	}
	
	//when the player meets a touchdown line
	public IEnumerator CollisionWithTouchdown ()
	{
		if(gameVars.currentStage.num > 0)
		{
			audioS.PlayOneShot(soundCrowdTackledTD);
			voiceOvers.Play_Touchdown();
			audioS.PlayOneShot(soundFireworks01);
	 		audioS.PlayOneShot(soundFireworks02);
			audioS.PlayOneShot(soundCheer50Plus);
			camAnim.CrossFade("TouchdownCamera");
			CreateGameMessage("TOUCHDOWN!", false);
		}
		else
		{
			voiceOvers.Play_Touchdown();
			CreateGameMessage("TOUCHDOWN!", false);
		}
		
		//update scoreboard
		bool gameComplete = sb.AddTD();
		
		//reload the kickoff if the game's not over
		StartCoroutine(ReloadKickoff(gameComplete));
		
		//wait for slo-mo replay to finish if the game's not over
		yield return new WaitForSeconds(1);
		if(!gameComplete)
			replay.PauseRecording();
	}
  
	//when the player is stopped by a tackler
	public IEnumerator CollisionWithEnemy (int distance)
	{ 
		//if the player is close enough, call it a touchdown
		if(distance >= 95)
		{
			StartCoroutine(CollisionWithTouchdown());
			yield break;
		}
		
		//random tackle sound
		int ran = Random.Range(0, 4);
		if (ran == 0)
			audioS.PlayOneShot(soundTackled01);
		else if (ran == 1)
			audioS.PlayOneShot(soundTackled02);
		else if (ran == 2)
			audioS.PlayOneShot(soundTackled03);
		else if (ran == 3)
			audioS.PlayOneShot(soundTackled04);			

		//tweening/slowdown delay
		yield return new WaitForSeconds(.75f);
		
		//update scoreboard
		bool scored = sb.AddTackle(distance);
		
		//play cheering depending on points earned
		if (gameVars.currentStage.num == 0)
		{
			//tutorial.  No result messages.
			yield return new WaitForSeconds(1);
		}
		else if (distance >= 50)
		{			
			CreateGameMessage("FIELD GOAL RANGE!", false);
			audioS.PlayOneShot(soundCrowdTackled50);
			voiceOvers.Play_NiceReturn();
		}
		else if (distance >= 20)
		{
			audioS.PlayOneShot(soundCrowdTackled20);
		}
		else if (distance >= 0)
		{
			CreateGameMessage("INSIDE THE 20", true);
			voiceOvers.Play_PoorEffort();
			audioS.PlayOneShot(soundCrowdTackled20);
		}
		else
		{
			CreateGameMessage("SAFETY", true);
			voiceOvers.Play_Safety();
			audioS.PlayOneShot(soundCrowdSafety);
		}

		//reload the kickoff
		StartCoroutine(ReloadKickoff(scored));
		
		//wait for slo-mo replay to finish if the game's not over
		yield return new WaitForSeconds(.1f);
		if(!scored)
			replay.PauseRecording();
	}
	
	//when a player breaks a tackle
	public void BrokeTackleWithEnemy ()
	{
		// Picks one of four missed-tackle clips the same way as the tackled sounds.
		int ran = Random.Range(0, 4);
		if (ran == 0)
			audioS.PlayOneShot(soundMissTackle01);
		else if (ran == 1)
			audioS.PlayOneShot(soundMissTackle02);
		else if (ran == 2)
			audioS.PlayOneShot(soundMissTackle03);
		else if (ran == 3)
			audioS.PlayOneShot(soundMissTackle04);
	}
	
	public void Crossed15(bool hasBall)
	{
		if(hasBall)
		{
			// Each crossing sound plays outside stage 0, or in stage 0 once introStep is past 3.
			if(gameVars.currentStage.num > 0 || gameVars.introStep > 3)
				audioS.PlayOneShot(soundCrossed15);
		}
	}
	public void Crossed20(bool hasBall)
	{
		if(hasBall)
		{
			if(gameVars.currentStage.num > 0 || gameVars.introStep > 3)
				audioS.PlayOneShot(soundCrossed20);
		}
	}
	
	public void Crossed30(bool hasBall)
	{
		if(hasBall)
		{
			if(gameVars.currentStage.num > 0 || gameVars.introStep > 3)
			{		
				audioS.PlayOneShot(soundCrossed20);
				// Random.Range(0, 100) returns 0 to 99. Values 26 to 99 pass, so the voice-over
				// plays on about 74% of crossings.
				if(Random.Range(0, 100) > 25)
					voiceOvers.Play_FindsALane();
			}
		}
	}
	
	public void Crossed50(bool hasBall)
	{ 
		if(hasBall)
		{
			if(gameVars.currentStage.num > 0 || gameVars.introStep > 3)
			{
				audioS.PlayOneShot(soundCrossed50);
				audioS.PlayOneShot(soundCrowdCrossed50);
				voiceOvers.Play_CrossedTheFifty();
			}
		}
	}
 
	public void Crossed80(bool hasBall)
	{
		if(hasBall)
		{
			// The voice-over needs introStep past 4, one step later than the other crossing
			// sounds.
			if(gameVars.currentStage.num > 0 || gameVars.introStep > 4)
				voiceOvers.Play_ToTheTwenty();
				
			// The star is told only while it is active, that is, on the kickoff where
			// SetupFieldStar showed it.
			if(fieldStar.gameObject.activeInHierarchy)
					fieldStar.PlayerWentTooFar();
		}
		else
		{
			// Reached when the returner crosses 80 without the ball. The message is skipped only
			// at intro step 0 in stage 0.
			if(gameVars.introStep != 0 || gameVars.currentStage.num > 0)
			{
				CreateGameMessage("YOU FORGOT THE BALL!",true);
			
				if(gameVars.introStep > 3 || gameVars.currentStage.num > 0)
					voiceOvers.Play_Oops();
			}
		}
	}
	
	public void Crossed100(bool hasBall)
	{
		if(hasBall)
		{
			if(gameVars.currentStage.num > 0)
			{
			}
		}
	}
	
	public void BallKicked()
	{
		audioS.PlayOneShot(soundKick, 0.65f);
	}
	
	public void BallBounced(float volume)
	{
		audioS.PlayOneShot(soundBounce, volume);
	}
	
	public IEnumerator GotBall (GameObject ballObject)
	{
		audioS.PlayOneShot(soundCatchBall);

		if(gameVars.currentStage.num > 0)
		{
			audioS.PlayOneShot(soundCrowdTackled50);
			// Passes for rolls of 76 to 99 (about 24%), or always while player 1 has no points.
			if(Random.Range(0,100) > 75 || sb.player1Points == 0)
				voiceOvers.Play_FieldsTheKick();
		}
		else
			voiceOvers.Play_FieldsTheKick();
		
		ballShadow.SetActive(false);
		// Hiding the renderer and turning off the colliders removes the ball from play at once.
		// The object itself is destroyed two seconds later.
		ballObject.GetComponent<Renderer>().enabled = false;
		ballObject.GetComponent<CapsuleCollider>().enabled = false;
		ballObject.GetComponent<SphereCollider>().enabled = false;
		ballObject.GetComponent<SphereCollider>().enabled = false;
		// Also hidden in OnsideRecovered. ReloadKickoff turns it back on for the next kickoff.
		fieldEdge.SetActive(false);
		
		//remove the ball
		yield return new WaitForSeconds(2);
		// Unity's null comparison is true for a destroyed object, so this skips the call if the
		// ball is already gone.
		if(ballObject != null)
			Destroy(ballObject);
	}

	public IEnumerator OnsideRecovered()
	{
		fieldEdge.SetActive(false);
		yield return new WaitForSeconds(.5f);

		CreateGameMessage("KICK RECOVERED", true);
		
		if(gameVars.currentStage.num > 0)
		{
			audioS.PlayOneShot(soundCrossed20);
			voiceOvers.Play_UhOh();
		}
			
		//update scoreboard
		bool gameComplete = sb.AddOnside();
		
		//reload the kickoff if the game's not over
		StartCoroutine(ReloadKickoff(gameComplete));
		
		//wait for slo-mo replay to finish if the game's not over
		yield return new WaitForSeconds(.1f);
		if(!gameComplete)
			replay.PauseRecording();
	}

	public void ReturnerHitFieldStar()
	{
		menuSounds.Play_golden_chimes();
		sb.GotStar();
	}
	
	/// <summary>
	/// Outside stage 0 the sequence runs: 0.3s, whistle, 2.7s, then either the end path (whistle,
	/// 0.5s, fade, 0.254s, load) or the reset path (fade out, reset, fade in, 2.8s, resume
	/// recording, 2.2s, blockers sound). In stage 0 there are no waits or fades and recording is
	/// not resumed.
	/// </summary>
	public IEnumerator ReloadKickoff (bool gameComplete)
	{
		if(gameVars.currentStage.num > 0)
		{
			yield return new WaitForSeconds(.3f);
		
			// Returns 0 or 1, choosing one of the two whistles.
			int ran1 = Random.Range(0,2);
			if(ran1 == 0)
				audioS.PlayOneShot(soundWhistle01);
			else if(ran1 == 1)
				audioS.PlayOneShot(soundWhistle02);
			
			yield return new WaitForSeconds(2.7f);		
		}
		
		if (gameComplete)
		{
			//log game results
			LogGame();
			
			audioS.PlayOneShot(soundWhistle02);
			yield return new WaitForSeconds(.5f);
			sceneFader.SendMessage("FadeToBlack");
			yield return new WaitForSeconds(.254f);
			Application.LoadLevel("WinnerLoser");
		}
		else
		{
			//fade screen out quickly if not a tutorial
			if(gameVars.currentStage.num > 0)
			{
				sceneFader.SendMessage("FadeToBlack");
				yield return new WaitForSeconds(.254f);
			}	
			
			//move player back to kickpoff point			
			StartCoroutine(kom.NewKickoff());
			
			//figure out if the fieldstar should appear on this play
			SetupFieldStar();
			
			// Restores the shadow and field edge that GotBall or OnsideRecovered turned off.
			ballShadow.SetActive(true);
			fieldEdge.SetActive(true);

			//move pre-kick cam back to spot
			if(gameVars.currentStage.num > 0)
			{
				menuSounds.Play_flat_synth_quiet();
				camAnim.Play("StartingCamera_newkick");
			}
			
			//fade back in
			if(gameVars.currentStage.num > 0)
			{
				sceneFader.SendMessage("FadeFromBlack");
				// A zero-second wait still suspends the coroutine until the next frame.
				yield return new WaitForSeconds(0);
				
				//crowd noise
				audioS.PlayOneShot(soundCrowdKickoff01);
				
				//behind-the-throw hold
				yield return new WaitForSeconds(2.8f);
			
				//resume recording before the instructions start
				replay.ResumeRecording();
				
				//play the clock ticking if under 5 secs left
				if(sb.RunningLowOnTime())
					voiceOvers.Play_ClockIsTicking();
				
				//wait until the instructions are done before starting the race whistle and game
				yield return new WaitForSeconds(2.2f);
				audioS.PlayOneShot(soundBlockersEngaging02);
			}
		}
	}
	
	void LogGame ()
	{
		//winning condition:  points at least equal, and not forfeited
		bool won = (sb.player1Points >= sb.player2Points) && !gameVars.forfeited;
		
		int player1Points = sb.player1Points;
		
		//tutorial
		if(gameVars.currentStage.num == 999)
		{
			if(gameVars.forfeited)
			{
				AnalyticsCaller.NewDesignEvent("Tutorial:Scrimmage:Forfeited", player1Points);
			}
			else
			{
				//tutorial complete, won
				if(won)
					AnalyticsCaller.NewDesignEvent("Tutorial:Scrimmage:Won", player1Points);
				//tutorial fail, lost
				else
					AnalyticsCaller.NewDesignEvent("Tutorial:Scrimmage:Lost", player1Points);
			}
				
			// Logged after the outcome event in every case, including a forfeit.
			AnalyticsCaller.NewDesignEvent("Tutorial:Scrimmage:Finished", player1Points);
		}
		//standard game
		else
		{
			string progressionEvent01 = "level";
			
			//tournament format
			string progressionEvent02 = "tournament";
			// Pads single-digit stages, so stage 7 gives "tournament07" and stage 12 gives
			// "tournament12". Round 2 gives "round2".
			if(gameVars.currentStage.num < 10)
				progressionEvent02 += "0" + gameVars.currentStage.num;
			else
				progressionEvent02 += "" + gameVars.currentStage.num;
			
			string progressionEvent03 = "round" + gameVars.currentStage.currentRound;
			
			//game complete, won
			if(won)
			{
				AnalyticsCaller.NewProgressionEventComplete(
					progressionEvent01,
					progressionEvent02,
					progressionEvent03,
					player1Points);
			}
			//game fail, lost
			else
			{
				AnalyticsCaller.NewProgressionEventFail(
					progressionEvent01,
					progressionEvent02,
					progressionEvent03,
					player1Points);					
			}
		}
	}
	
	void SetupFieldStar ()
	{
		// No field star appears in stages 0 or 999.
		if(gameVars.currentStage.num == 999 || gameVars.currentStage.num == 0)
			return;
		
		bool visible = false;
		// The star becomes visible on the first kickoff that the scoreboard reports could be the
		// last, and then never again. isVisible is kept in step with the active state.
		if(!showedFieldStar && sb.CouldBeLastKickoff())
		{
			visible = true;
			showedFieldStar = true;
		}
		
		fieldStar.gameObject.SetActive(visible);
		fieldStar.isVisible = visible;
	}
	
	public void NextTutorialStep ()
	{
		//log
		AnalyticsCaller.NewDesignEvent("Tutorial:Step0" + (gameVars.introStep + 1) + ":Complete", 0);
		gameVars.introStep++;
		
		//end tutorial
		if(gameVars.introStep > 3)
			return;
		
		//log
		AnalyticsCaller.NewDesignEvent("Tutorial:Step0" + (gameVars.introStep + 1) + ":Start", 0);
		
		StartCoroutine(ReloadKickoff(false));
	}
	
	//message used for sucess/failure
	public void CreateGameMessage (string txt, bool bad)
	{
		//remove existing message
		GameObject[] oldMessages = GameObject.FindGameObjectsWithTag("ResultMessage");
		for(int i=0; i<oldMessages.Length; i++)
			Destroy(oldMessages[i]);
		
		GameObject newMessage = Instantiate(resultMessage);
		ResultMessage messageComp = newMessage.GetComponent(typeof(ResultMessage)) as ResultMessage;
		messageComp.textMessage = txt;
		messageComp.bad = bad;
	}
	
	/// <summary>
	/// Setting Time.timeScale to 0 also stops WaitForSeconds timers, which run on scaled time, so
	/// any running event coroutine waits until the game resumes. Recording is paused before the
	/// freeze and resumed after the time scale is restored.
	/// </summary>
	public void Pause ()
	{
		menuSounds.Play_select();
		if (isPaused) 
		{
			Destroy(popupPauseInstance);
			Time.timeScale = 1;
			audioS.Play();
			isPaused = false;
			replay.ResumeRecording();
		}
		else
		{	
			replay.PauseRecording();      
			popupPauseInstance = Instantiate(popupPause);
			Time.timeScale = 0;
			audioS.Pause();
			isPaused = true;
		}
	}
  
	public GameObject GetPopupPauseInstance()
	{
		return popupPauseInstance;
	}
	
	public void ForfeitGame()
	{
		menuSounds.Play_select();
		// With forfeited set, the LogGame call below counts the game as lost.
		gameVars.forfeited = true;
		
		//persistant vungle reward. max is 250.  Take it down if it's over by forfeiting.
		if(PlayerPrefs.GetInt("vunglePrize") > 250)
			PlayerPrefs.SetInt("vunglePrize",250);
		
		if (isPaused) 
		{
			Time.timeScale = 1;
			isPaused = false;
		}
		
		//log game results
		LogGame();
		
		Application.LoadLevel("WinnerLoser");
	}
	
	public void QuitTutorialSteps()
	{
		if (isPaused) 
		{
			Time.timeScale = 1;
			isPaused = false;
		}
		
		//log.  Only care about being this game if you player this game the first time.
		int wins = PlayerPrefs.GetInt("totalWins");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a player with no stored wins also
		// reaches this branch.
		if(wins == 0)
		{
			FlurryAnalytics.Instance().LogEvent("QUIT_OPENING_TUTORIAL");
			AnalyticsCaller.NewDesignEvent("Tutorial:QuitButton:Clicked", 0);
		}
		
		//back to main menu
		Application.LoadLevel("TeamConfig");
	}
	
	public void QuitGame()
	{
		if (isPaused) 
		{
			Time.timeScale = 1;
			isPaused = false;
		}
		Application.LoadLevel("StageSelect");	
	}
}
