/*
 * Runs the match scoreboard. Start sets the clock, both starting scores and the touchdown value
 * from the stage and owned powerups, or it resumes a game saved in PlayerPrefs for the same
 * tournament stage. Gameplay code calls AddTackle, AddTD or AddOnside after each play, and each
 * one pauses the clock and changes the real scores at once. Each also starts coroutines that
 * animate the shown scores and time bonuses, copies the tallies into GameVars, and saves the state
 * 1.5 seconds later. Their return value tells the caller whether the game is over. Countdown ticks
 * the clock only after ResumeTimer, and OnGUI draws names, scores and time except in stage 0.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ScoreBoard : MonoBehaviour
{
	/// <summary>
	/// Defaults in place before Start; Start raises tdPtValue to 8 when powerup 4 is owned.
	/// </summary>
	public ScoreBoard () //constructor
	{
		midFieldTimeBonus = 2;
		tdTimeBonus = 5;
		tdPtValue = 7;
	}

	
	public GUISkin scoreSkin;
	public Rect scoreArea = default(Rect);
	/// <summary>
	/// Each public rect is paired with a Norm field holding the Utils.Normalize result made in
	/// Start, and OnGUI draws only with the Norm values.
	/// </summary>
	private Rect scoreAreaNorm = default(Rect);
	public Rect player1NameBox = default(Rect);
	private Rect player1NameBoxNorm = default(Rect);
	public Rect player2NameBox = default(Rect);
	private Rect player2NameBoxNorm = default(Rect);
	public Rect player1ScoreBox = default(Rect);
	private Rect player1ScoreBoxNorm = default(Rect);
	public Rect player2ScoreBox = default(Rect);
	private Rect player2ScoreBoxNorm = default(Rect);
	public Rect timeLeftBox = default(Rect);
	private Rect timeLeftBoxNorm = default(Rect);
	/// <summary>
	/// PlayerPrefs keys for the game in progress; the tournament key holds the stage number being
	/// played, or -1 once a game has ended on the clock.
	/// </summary>
	[NonSerialized]
	public static string PERSISTED_TOURNAMENT_KEY = "PERSISTED_TOURNAMENT";
	[NonSerialized]
	public static string PERSISTED_PLAYER_POINTS_KEY = "PERSISTED_PLAYER_POINTS";
	[NonSerialized]
	public static string PERSISTED_ENEMY_POINTS_KEY = "PERSISTED_ENEMY_POINTS";
	[NonSerialized]
	public static string PERSISTED_CLOCK_KEY = "PERSISTED_CLOCK";
	private int seconds;
	private string time;
	private int tackles;
	private int tds;
	private int numReturnMidField;
	private int numReturnDecent;
	private int numReturnPoor;
	private int numReturnSafety;
	private int onsides;
	private bool gotStar;
	private bool timerPaused;
	private int player2StartingPoints;
	private string player2NameTxt;
	public int player1Points;
	/// <summary>
	/// The Display fields trail the real points while AddPointsToScoreBoard animates them tick by
	/// tick.
	/// </summary>
	private int player1PointsDisplay;
	public int player2Points;
	private int player2PointsDisplay;
	private int midFieldTimeBonus;
	private int tdTimeBonus;
	private int timeRunoff;
	private int tdPtValue;
	/// <summary>
	/// Bonus shown under the clock; it is nonzero only during the one second AddSecondsToScoreBoard
	/// shows its label.
	/// </summary>
	private int addingSeconds;
	/// <summary>
	/// True while opponent points are animating, so OnGUI draws that score in the bad_points style.
	/// </summary>
	private bool addingEnemyPoints;
	private bool isOvertime;
	
	private GameVars gameVars;
	private MenuSounds menuSounds;
	/// <summary>
	/// Cached in Start so OnGUI can skip drawing in stage 0 without going through GameVars.
	/// </summary>
	private int currentStageNum;
	
	public virtual void  Start()
	{
		scoreAreaNorm = Utils.Normalize(scoreArea);
		player1NameBoxNorm = Utils.Normalize(player1NameBox);
		player2NameBoxNorm = Utils.Normalize(player2NameBox);
		player1ScoreBoxNorm = Utils.Normalize(player1ScoreBox);
		player2ScoreBoxNorm = Utils.Normalize(player2ScoreBox);
		timeLeftBoxNorm = Utils.Normalize(timeLeftBox);
		
		// Start needs an object named GameVars in the scene, and every later method reads or
		// writes it.
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		
		currentStageNum = gameVars.currentStage.num;
		
		GameObject menuSoundsObject = GameObject.Find("MenuSounds");
		if (menuSoundsObject != null)
			menuSounds = (MenuSounds) menuSoundsObject.GetComponent("MenuSounds");
		
		tackles = 0;
		tds = 0;
		onsides = 0;
		gotStar = false;		
		
		// Stage 0 gets an effectively endless clock and 999 gets 40 seconds. Other stages get 20
		// seconds plus 25 for powerup 2 or else 10 for powerup 1, so the two never stack.
		if (gameVars.currentStage.num == 0) {
			seconds = 9999;
		}
		else
		{
			if (gameVars.currentStage.num == 999)
				seconds = 40;
			else {
				seconds = 20;
				
				if (Powerups.isOwned(2) == true)
					seconds += 25;
				else if (Powerups.isOwned(1) == true)
					seconds += 10;
			}
		}
		
		numReturnMidField = 0;
		numReturnDecent = 0;
		numReturnPoor = 0;
		numReturnSafety = 0;
		
		// A dummy stage gives the opponent 6 points. Otherwise the head start grows by three
		// points per stage and per round before the round caps apply. For example, stage 5 round 2
		// gives 15 + 6 + 1 = 22, and stage 8 round 1 gives 28, which is cut to 24.
		if (gameVars.currentStage.isDummy) 
			player2StartingPoints = 6;
		else
		{	
			//WHOA, that's quite a formula in here!
			player2StartingPoints = 0 + (gameVars.currentStage.num * 3) + 
										(gameVars.currentStage.currentRound * 3) + 1;
			
			//round 1 is always max 24
			if (gameVars.currentStage.currentRound == 1 && player2StartingPoints > 24)
				player2StartingPoints = 24;
			
			//round 2 is 35 max!!!
			else if (gameVars.currentStage.currentRound == 2 && player2StartingPoints > 35)
				player2StartingPoints = 35;
			
			// Checked last, so it overrides both the formula and the caps.
			if (PlayerPrefs.GetInt("OPP_TO_10_PT") == 1)
				player2StartingPoints = 10;			
		}
			
		player1Points = 0;
		
		// Player 1's head start comes from the same powerups that extend the clock.
		if (Powerups.isOwned(2))
			player1Points += 21;
		else if (Powerups.isOwned(1))
			player1Points += 10;
	
		player2Points = player2StartingPoints;

		if (Powerups.isOwned(4))
			tdPtValue = 8;

		// The clock stays still until ResumeTimer is called; meanwhile Countdown only refreshes
		// the text.
		timerPaused = true;
		
		//what if game was left in progress?
		//continue that iteration if they left the game in progress
		if (gameVars.currentStage.num != 0 && gameVars.currentStage.num != 999 && 
			gameVars.currentStage.num == PlayerPrefs.GetInt(ScoreBoard.PERSISTED_TOURNAMENT_KEY)) {
			// Reached only for a tournament stage matching the saved key. PersistGame writes -1
			// there when a game ends on the clock, so a finished game starts fresh.
			player1Points = PlayerPrefs.GetInt(ScoreBoard.PERSISTED_PLAYER_POINTS_KEY);
			player2Points = PlayerPrefs.GetInt(ScoreBoard.PERSISTED_ENEMY_POINTS_KEY);
			seconds = PlayerPrefs.GetInt(ScoreBoard.PERSISTED_CLOCK_KEY);
		}
		else {
			//otherwise set current tournament persistence to this stage and its starting values
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_TOURNAMENT_KEY, gameVars.currentStage.num);
			// Saving the starting values at once means leaving before the first play still resumes
			// at these numbers.
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_PLAYER_POINTS_KEY, player1Points);
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_ENEMY_POINTS_KEY, player2Points);
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_CLOCK_KEY, seconds);
		}
				
		player1PointsDisplay = player1Points;
		player2PointsDisplay = player2Points;
		
		time = getTimeFromSeconds(seconds);
		
		// enemyNames is indexed by round, so round 1 uses the first name; with no names the label
		// is left unset.
		if (gameVars.currentStage.enemyNames.length > 0)
			player2NameTxt = (string) RuntimeServices.Coerce(gameVars.currentStage.enemyNames[gameVars.currentStage.currentRound - 1], typeof(string));
		
		// Countdown repeats every second for the component's life; pausing works through the flag,
		// not by cancelling the repeat.
		InvokeRepeating("Countdown", 1.0f, 1.0f);
		
		gameVars.forfeited = false;
		
		updateGameVars();
	
		// Font sizes scale with screen width; for example, 0.055 of a 1000-pixel width gives 55.
		scoreSkin.box.fontSize = (int) (0.055f * Screen.width);
		scoreSkin.GetStyle("overtime").fontSize = (int) (0.055f * Screen.width);
		scoreSkin.GetStyle("bad_points").fontSize = (int) (0.058f * Screen.width);
		scoreSkin.GetStyle("time_bonus").fontSize = (int) (0.059f * Screen.width);
		
		PlayerPrefs.SetInt("JUST_PURCHASED_NAG", 0);
		
		if (gameVars.currentStage.num == 0)
			AnalyticsCaller.NewDesignEvent("Tutorial:Step01:Start", 0f);
		else if (gameVars.currentStage.num == 999)
			AnalyticsCaller.NewDesignEvent("Tutorial:Scrimmage:Start", 0f);
		else if (gameVars.currentStage.num > 0) {
			var chapterOrWorld = "level";
			var levelOrStage = "tournament";
			
			// Pads the stage to two digits, so stage 7 gives "tournament07" and stage 12 gives
			// "tournament12".
			if (gameVars.currentStage.num < 10)
				levelOrStage += "0" + gameVars.currentStage.num;
			else
				levelOrStage += gameVars.currentStage.num;
			
			var eventId = "round" + gameVars.currentStage.currentRound;
			
			var score = player1Points;
			
			AnalyticsCaller.NewProgressionEventStart(chapterOrWorld, levelOrStage, eventId, score);
		}
	}
	
	public virtual void  Update()
	{		
	}
	
	public virtual void  OnGUI()
	{
		if (currentStageNum == 0) //tutorial
			return;
		
		GUI.skin = scoreSkin;
		
		GUI.BeginGroup(scoreAreaNorm);	
		
		GUI.Box(player1NameBoxNorm, gameVars.player1Name);
		GUI.Box(player2NameBoxNorm, player2NameTxt);
		GUI.Box(player1ScoreBoxNorm, player1PointsDisplay + "");
		
		if (addingEnemyPoints)
			GUI.Box(player2ScoreBoxNorm, player2PointsDisplay + "", "bad_points");
		else
			GUI.Box(player2ScoreBoxNorm, player2PointsDisplay + "");
		
		if (isOvertime)
			GUI.Box(new Rect(timeLeftBoxNorm ), time + "", "overtime");
		else
			GUI.Box(new Rect(timeLeftBoxNorm ), time + "");
		
		// The bonus label sits one box height plus 5% below the clock box, for example "+:05" for
		// a touchdown bonus.
		if (addingSeconds > 0)
			GUI.Box(new Rect(
				timeLeftBoxNorm.x, timeLeftBoxNorm.y + timeLeftBoxNorm.height + timeLeftBoxNorm.height * 0.05f, 
				timeLeftBoxNorm.width, timeLeftBoxNorm.height
			), "+:0" + addingSeconds, "time_bonus");
		
		GUI.EndGroup();
	}
	
	public virtual void  Countdown()
	{
		if (timerPaused)
		{
			time = getTimeFromSeconds(seconds);
			return;
		}
		
		// Clamped at zero; the game-over decision comes from the Add methods' return values, not
		// from here.
		seconds--;
		if (seconds <= 0)
		{
			seconds = 0;
		}
		
		time = getTimeFromSeconds(seconds);
	}
	
	public virtual bool  AddTackle(int distance)
	{
		PauseTimer();
		
		tackles++;
		
		int secondsAdded = 0;
		
		// Returns of 50 or more give player 1 three points. StartCoroutine runs
		// AddPointsToScoreBoard up to its first yield at once, so the comparison below already
		// sees the new score and grants the 2 bonus seconds only while player 1 is still behind.
		if (distance >= 50)
		{
			StartCoroutine(AddPointsToScoreBoard(3, 1));
			
			if (player1Points < player2Points)
			{
				secondsAdded = midFieldTimeBonus;
				StartCoroutine(AddSecondsToScoreBoard(secondsAdded));
			}
			
			numReturnMidField++;
		}
		else if (distance >= 20)
		{
			numReturnDecent++;
		}
		else if (distance >= 0)
		{
			// A short return gives the opponent 3 points while time remains, or in a tie once time
			// is gone, which settles the overtime.
			if (seconds > 0 || player1Points == player2Points)
				StartCoroutine(AddPointsToScoreBoard(3, 2));
			
			numReturnPoor++;
		}
		else //SAFETY
		{
			// A negative distance is a safety, worth 5 points to the opponent with time left and 2
			// after time runs out.
			if (seconds > 0)
				StartCoroutine(AddPointsToScoreBoard(5, 2));
			else
				StartCoroutine(AddPointsToScoreBoard(2, 2));
			
			numReturnSafety++;
		}

		if (seconds > 10 && player1Points > player2Points)
			seconds -= timeRunoff;
		
		time = getTimeFromSeconds(seconds);
		
		updateGameVars();
		
		StartCoroutine(PersistGame());
		
		// A tie with the clock at zero only switches on the overtime style, and play continues.
		if (player1Points == player2Points && seconds <= 0)
			isOvertime = true;
		
		// The game is over when the clock, counting the bonus the coroutine has not added yet, is
		// at or below zero and the scores differ. For example, 0 seconds and still behind after a
		// midfield return gives 0 + 2 > 0, so play goes on.
		return (seconds + secondsAdded <= 0) && player1Points != player2Points;
	}
	
	public virtual bool  AddTD()
	{
		PauseTimer();
		
		tds++;
		
		// As in AddTackle, the points land before the comparison, so the 5 bonus seconds are
		// granted only if player 1 is still behind after the touchdown.
		StartCoroutine(AddPointsToScoreBoard(tdPtValue, 1));
		
		int secondsAdded = 0;
		
		if (player1Points < player2Points)
		{
			secondsAdded = tdTimeBonus;
			StartCoroutine(AddSecondsToScoreBoard(secondsAdded));
		}
		else if (seconds > 10 && player1Points > player2Points)
			seconds -= timeRunoff;
		
		time = getTimeFromSeconds(seconds);
		
		updateGameVars();
		
		StartCoroutine(PersistGame());
		
		return (seconds + secondsAdded <= 0) && player1Points != player2Points;
	}
	
	private IEnumerator  PersistGame()
	{
		// The wait lets AddSecondsToScoreBoard, which acts after 0.5 s, add any bonus first, so a
		// clock rescued by a bonus is not treated as ended.
		yield return new WaitForSeconds(1.5f);
		
		//if overtime, reset 
		if (seconds == 0) {
			// At zero the saved game is dropped, and a loss also resets the stage's stored round
			// to one.
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_TOURNAMENT_KEY, -1); //show new menu when they come back.
			
			if (player1Points < player2Points)
				gameVars.currentStage.PersistToRoundOne();
		}
		else
		{
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_PLAYER_POINTS_KEY, player1Points);
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_ENEMY_POINTS_KEY, player2Points);
			PlayerPrefs.SetInt(ScoreBoard.PERSISTED_CLOCK_KEY, seconds);
		}
	}
	
	public virtual IEnumerator  AddPointsToScoreBoard(int numPoints, int player)
	{
		// The real score changes before the first yield; only the displayed value is animated
		// afterwards.
		if (player == 1)
			player1Points += numPoints;
		else
		{
			addingEnemyPoints = true;
			player2Points += numPoints;
		}
				
		yield return new WaitForSeconds(0.5f);
		
		int previousPoints = new int();
		int newPoints = new int();
		
		if (player == 1) {
			previousPoints = player1PointsDisplay;
			newPoints = player1PointsDisplay + numPoints;
		}
		else {
			previousPoints = player2PointsDisplay;
			newPoints = player2PointsDisplay + numPoints;
		}
		
		// One tick per point, 0.15 s apart after a 0.5 s wait, each raising the display by one.
		// For example, 3 points from 10 show 11, 12 and 13 over about 0.45 s.
		float totalTicks = numPoints;
		float addedPoints = newPoints - previousPoints;

		for (int i = 1; i <= totalTicks; i++)
		{
			yield return new WaitForSeconds(0.15f);
			
			float percentComplete = i / totalTicks;
			
			if (player == 1) {
				player1PointsDisplay = ((int) (previousPoints + (addedPoints * percentComplete)));
				if (gameVars.currentStage.num > 0 && menuSounds != null)
					menuSounds.Play_keyboard_tap();
			}
			else {
				player2PointsDisplay = ((int) (previousPoints + (addedPoints * percentComplete)));
				if (gameVars.currentStage.num > 0 && menuSounds != null)
					menuSounds.Play_sad_low_beep();
			}
		}
		
		// The bad_points style stays on for 1.5 s after the last tick.
		yield return new WaitForSeconds(1.5f);
		
		addingEnemyPoints = false;
	}
	
	public virtual IEnumerator  AddSecondsToScoreBoard(int numSeconds)
	{
		yield return new WaitForSeconds(0.5f);
		
		// The seconds land 0.5 s after the play, and the label is cleared 1 s later.
		if (menuSounds != null) menuSounds.Play_quiet_dinner_bell();
				
		addingSeconds = numSeconds;
		seconds += numSeconds;
		
		yield return new WaitForSeconds(1f);
		
		addingSeconds = 0;
	}
	
	public virtual bool  AddOnside()
	{
		PauseTimer();
		
		onsides++;
		
		// Only tournament stages above 1 give the opponent 7 points for an onside kick; stage 1
		// and the scrimmage do not.
		if (gameVars.currentStage.num != 999 && gameVars.currentStage.num > 1)
			StartCoroutine(AddPointsToScoreBoard(7, 2));
		
		updateGameVars();
		
		StartCoroutine(PersistGame());
		
		// No bonus seconds apply here, so the plain clock decides.
		return (seconds <= 0) && player1Points != player2Points;
	}
	
	public virtual void  GotStar()
	{
		gotStar = true;
		updateGameVars();
	}
	
	public virtual int  PauseTimer()
	{
		timerPaused = true;
		
		return seconds;
	}
	
	public virtual int  ResumeTimer()
	{
		timerPaused = false;
		
		return seconds;
	}
	
	/// <summary>
	/// True when player 1 is behind with 2 to 6 seconds left.
	/// </summary>
	public virtual bool  RunningLowOnTime()
	{
		return player1Points < player2Points && seconds >= 2 && seconds <= 6;
	}
	
	/// <summary>
	/// Minutes wrap at 60 and seconds are padded to two digits, so 75 gives "1:15" and 9 gives
	/// "0:09".
	/// </summary>
	public virtual string  getTimeFromSeconds(int totalSec)
	{
		int hours = (totalSec / 3600) % 24;
		int min = (totalSec / 60) % 60;
		int secs = totalSec % 60;
		
		return min + ":" + (secs >= 10 ? secs.ToString() : "0" + secs);
	}
	
	/// <summary>
	/// Copies the tallies into GameVars for other code to read; called after each play and from
	/// GotStar.
	/// </summary>
	public virtual void  updateGameVars()
	{
		gameVars.player1Points = player1Points;
		gameVars.player2Points = player2Points;
		gameVars.tds = tds;
		gameVars.tackles = tackles;
		gameVars.returnMidField = numReturnMidField;
		gameVars.returnDecent = numReturnDecent;
		gameVars.returnPoor = numReturnPoor;
		gameVars.returnSafety = numReturnSafety;
		gameVars.onsides = onsides;
		gameVars.gotStar = gotStar;
	}
	
	/// <summary>
	/// True when one touchdown would put player 1 ahead and 12 seconds or fewer remain.
	/// </summary>
	public virtual bool  CouldBeLastKickoff()
	{
		return player1Points + tdPtValue > player2Points && seconds <= 12;
	}
}
