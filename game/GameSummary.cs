/*
 * Builds the end-of-match results screen and settles that match's outcome. Start does all the work
 * once: it converts each inspector Rect into a private Norm copy, reads the match results from the
 * shared GameVars component, completes the stage round, computes earnings, fills every display
 * string and scales the skin's fonts to the screen width. The gameVars.calculatedWinnings flag is
 * shared across visits to this screen. The first visit completes the round and reports results to
 * the leaderboard; later visits reuse the stored round and skip the reveal animation. Update
 * advances secondsAlive, which OnGUI uses to reveal the earnings rows one after another, each with
 * a sound played once. ClaimWinnings pays totalEarnings into Credit and switches the total to its
 * claimed styles.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameSummary : MonoBehaviour
{
    /// <summary>
    /// Start sets font sizes on this skin's styles and OnGUI sets the Desc text colour. GetStyle
    /// returns the style inside the skin, so these changes stay on the skin object and are seen by
    /// anything else that draws with it.
    /// </summary>
    public GUISkin guiSkin;


    /// <summary>
    /// Each public Rect is a layout value set in the inspector and is paired with a private Norm
    /// copy that Start fills through Utils.Normalize. OnGUI draws only the Norm copies, so changing
    /// a public Rect after Start does not move anything on screen.
    /// </summary>
    public Rect area;
    /// <summary>
    /// Group rectangle for the result header, description, round and stage texts, replay button and
    /// team names and scores. The Rects drawn inside it are positioned relative to it.
    /// </summary>
    private Rect areaNormalized;

    /// <summary>
    /// Second group rectangle, holding the stat rows and the earnings rows.
    /// </summary>
    public Rect areaMid;
    private Rect areaMidNormalized;

    /// <summary>
    /// Shows FORFEITED, YOU WON!, WON EM' ALL or NICE EFFORT!, chosen in Start.
    /// </summary>
    public Rect wonOrLostBox;
    private Rect wonOrLostBoxNorm;
    private String wonOrLostTxt;
 
    public Rect player1NameBox;
    private Rect player1NameBoxNorm;
    private String player1NameTxt;

    public Rect player2NameBox;
    private Rect player2NameBoxNorm;
    private String player2NameTxt;
  
    public Rect player1PointsBox;
    private Rect player1PointsBoxNorm;
    private String player1PointsTxt;
  
    public Rect player2PointsBox;
    private Rect player2PointsBoxNorm;
    private String player2PointsTxt;
    

    public Rect descBG;
    private Rect descBGNorm;

    public Rect descBox;
    private Rect descBoxNorm;
    private String descTxt;

    public Rect attemptsLblBox;
    private Rect attemptsLblBoxNorm;
    private String attemptsLblTxt;

    public Rect tdsLblBox;
    private Rect tdsLblBoxNorm;
    private String tdsLblTxt;

    public Rect midfieldsLblBox;
    private Rect midfieldsLblBoxNorm;
    private String midfieldsLblTxt;

    public Rect decentLblBox;
    private Rect decentLblBoxNorm;
    private String decentLblTxt;

    public Rect poorLblBox;
    private Rect poorLblBoxNorm;
    private String poorLblTxt;

    public Rect safetyLblBox;
    private Rect safetyLblBoxNorm;
    private String safetyLblTxt;




    public Rect attemptsBox;
    private Rect attemptsBoxNorm;
    private String attemptsTxt;

    public Rect tdsBox;
    private Rect tdsBoxNorm;
    private String tdsTxt;

    public Rect midfieldsBox;
    private Rect midfieldsBoxNorm;
    private String midfieldsTxt;

    public Rect decentBox;
    private Rect decentBoxNorm;
    private String decentTxt;

    public Rect poorBox;
    private Rect poorBoxNorm;
    private String poorTxt;

    public Rect safetyBox;
    private Rect safetyBoxNorm;
    private String safetyTxt;



    public Rect stageBox;
    private Rect stageBoxNorm;
    private String stageTxt;

    public Rect roundBox;
    private Rect roundBoxNorm;
    private String roundTxt;

    /// <summary>
    /// A copy of gameVars.roundJustCompleted, which is 1-based. It picks the opponent name, the
    /// round display name and the analytics label built in ClaimWinnings.
    /// </summary>
    private int roundJustCompleted;
    
    
    public Rect replayButtonBox;
    private Rect replayButtonBoxNorm;
 


    public Rect tdBonusLblBox;
    private Rect tdBonusLblBoxNorm;
    private String tdBonusLblTxt;

    public Rect tdBonusBox;
    private Rect tdBonusBoxNorm;
    private String tdBonusTxt;
    
    public Rect winBonusLblBox;
    private Rect winBonusLblBoxNorm;
    private String winBonusLblTxt;

    public Rect winBonusBox;
    private Rect winBonusBoxNorm;
    private String winBonusTxt;
    

    public Rect prizeLblBox;
    public Texture prizeIcon;
    private Rect prizeLblBoxNorm;
    private String prizeLblTxt;

    public Rect prizeBox;
    private Rect prizeBoxNorm;
    private String prizeTxt;


    public Rect totalEarningsBox;
    private Rect totalEarningsBoxNorm;
    /// <summary>
    /// Sum of the fight, touchdown and prize earnings, multiplied by boxOfficeMultiplier when box
    /// office is on. ClaimWinnings passes exactly this value to Credit.
    /// </summary>
    private int totalEarnings;
    private String totalEarningsTxt;

    public Rect totalEarningsValueBox;
    private Rect totalEarningsValueBoxNorm;

    /// <summary>
    /// Style names for the total row. ClaimWinnings swaps them to the Claimed variants, and OnGUI
    /// reads them on every draw, so the change shows on the next frame.
    /// </summary>
    private String totalEarningsLblStyle = "TotalEarningsLbl";
    private String totalEarningsStyle = "TotalEarnings";
   
    
    
   


    
    
   
    /// <summary>
    /// A tie counts as a win unless the match was forfeited; see Start.
    /// </summary>
    private bool wonGame = false;
    /// <summary>
    /// Set when the stage's currentRound reads 1 after CompleteRound, which this code treats as the
    /// stage having ended. It gates the prize row and the tournament-level descriptions.
    /// </summary>
    private bool stageOver = false;

    private GameVars gameVars;
    private Credit credit;

    private Replay replay;
    private bool replayButtonVisible;

    /// <summary>
    /// Time since this screen started, in seconds. OnGUI reveals rows at 0.5, 0.75, 1 and 1.25
    /// seconds; a revisit starts it at 10 so every row shows at once.
    /// </summary>
    private float secondsAlive = 0;
    /// <summary>
    /// One flag per earnings row, so each row's sound plays the first time it appears and never
    /// again, even though OnGUI runs several times per frame.
    /// </summary>
    private bool playedCashEarningOneSound = false;
    private bool playedCashEarningTwoSound = false;
    private bool playedCashEarningThreeSound = false;
    private bool playedCashEarningFourSound = false;
    
    /// <summary>
    /// Box office multiplies the whole total by 3, or by 2 when the BOX_OFFICE_ONLY_DOUBLE
    /// preference is 1.
    /// </summary>
    private bool boxOfficeEnabled = false;
    private int boxOfficeMultiplier = 3;
    /// <summary>
    /// On Sundays the earnings rows show half their value followed by X2 and use smaller fonts.
    /// totalEarnings itself is not changed by this flag.
    /// </summary>
    private bool prizesDoubled = false;
    
    private MenuSounds menuSounds;

  
    
    /// <summary>
    /// Start's steps depend on one another: roundJustCompleted and stageCompletedBefore must be
    /// read before CompleteRound runs. The results are read after it, and calculatedWinnings is set
    /// to true only at the very end.
    /// </summary>
    public virtual void Start()
    {
       
        // Every Rect is normalized once here. The layout does not follow screen size changes that
        // happen later.
        areaNormalized = Utils.Normalize (area);
        areaMidNormalized = Utils.Normalize(areaMid);

        wonOrLostBoxNorm = Utils.Normalize(wonOrLostBox);
        player1NameBoxNorm = Utils.Normalize(player1NameBox);
        player2NameBoxNorm = Utils.Normalize(player2NameBox);
        player1PointsBoxNorm = Utils.Normalize(player1PointsBox);
        player2PointsBoxNorm = Utils.Normalize(player2PointsBox);
        descBGNorm = Utils.Normalize(descBG);
        descBoxNorm = Utils.Normalize (descBox);

        attemptsLblBoxNorm = Utils.Normalize(attemptsLblBox);
        attemptsBoxNorm = Utils.Normalize (attemptsBox);

        tdsLblBoxNorm = Utils.Normalize(tdsLblBox);
        tdsBoxNorm = Utils.Normalize (tdsBox);

        midfieldsLblBoxNorm = Utils.Normalize(midfieldsLblBox);
        midfieldsBoxNorm = Utils.Normalize (midfieldsBox);

        decentLblBoxNorm = Utils.Normalize(decentLblBox);
        decentBoxNorm = Utils.Normalize (decentBox);

        poorLblBoxNorm = Utils.Normalize(poorLblBox);
        poorBoxNorm = Utils.Normalize (poorBox);

        safetyLblBoxNorm = Utils.Normalize(safetyLblBox);
        safetyBoxNorm = Utils.Normalize (safetyBox);

        roundBoxNorm = Utils.Normalize (roundBox);
        stageBoxNorm = Utils.Normalize (stageBox);
        
        replayButtonBoxNorm = Utils.Normalize(replayButtonBox);
  
        tdBonusLblBoxNorm = Utils.Normalize(tdBonusLblBox);
        tdBonusBoxNorm = Utils.Normalize(tdBonusBox);
        
        winBonusLblBoxNorm = Utils.Normalize(winBonusLblBox);
        winBonusBoxNorm = Utils.Normalize(winBonusBox);

        prizeLblBoxNorm = Utils.Normalize(prizeLblBox);
        prizeBoxNorm = Utils.Normalize (prizeBox);

        totalEarningsBoxNorm = Utils.Normalize (totalEarningsBox);
        totalEarningsValueBoxNorm = Utils.Normalize (totalEarningsValueBox);


        
        // The scene needs an object named GameVars that carries both the GameVars and Credit
        // components.
        gameVars = (GameVars)GameObject.Find("GameVars").GetComponent (typeof(GameVars));
        
        credit = (Credit)GameObject.Find("GameVars").GetComponent (typeof(Credit));
        
        GameObject menuSoundsObj = GameObject.Find("MenuSounds");
        if (menuSoundsObj != null)
            menuSounds = (MenuSounds)menuSoundsObj.GetComponent("MenuSounds");
      
        // The day name is read in the invariant culture, so Sunday matches "Sun" on every device.
        if (System.DateTime.Now.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture) == "Sun")
        {
            prizesDoubled = true;
        }
        
        // Box office depends on owning powerup 3. PlayerPrefs.GetInt returns 0 for a missing key,
        // so the multiplier stays 3 unless the preference was explicitly set to 1.
        if(Powerups.isOwned (3))
        {
        	boxOfficeEnabled = true;
        	if(PlayerPrefs.GetInt ("BOX_OFFICE_ONLY_DOUBLE") == 1)
        		boxOfficeMultiplier = 2;
        }
      
        // The replay button appears only when a Replay object exists and reports that replay is
        // enabled. Otherwise replayButtonVisible keeps its default of false.
        GameObject replayObj = GameObject.Find("Replay");
        if (replayObj != null)
        {
            replay = (Replay)replayObj.GetComponent(typeof(Replay));
            replayButtonVisible = replay.ReplayIsEnabled();
        }
        
            
    
        // Records that this screen was the last scene shown.
        gameVars.lastScene = "GameSummary";
        
        // Equal scores count as a win. For example, 21-21 gives wonGame true, but a forfeit is
        // always a loss.
        wonGame = (gameVars.player1Points >= gameVars.player2Points && !gameVars.forfeited);
       
        // On the first visit the current round is saved before CompleteRound runs, so it names the
        // round just played. A revisit keeps the saved value instead of reading the round again.
        if(gameVars.calculatedWinnings == false)
            gameVars.roundJustCompleted = gameVars.currentStage.currentRound;
            
        roundJustCompleted = gameVars.roundJustCompleted;
        
        // enemyNames is indexed from 0 while rounds count from 1, so round 1 shows enemyNames[0].
        // The Boo runtime coerces the array element to a string.
        String enemyName = (String)RuntimeServices.Coerce(gameVars.currentStage.enemyNames[roundJustCompleted - 1], typeof(String));
        // The last opponent's round counts as the championship. For example, with 4 enemy names,
        // round 4 gives true and round 3 gives false.
        bool isChampionship = roundJustCompleted >= gameVars.currentStage.enemyNames.length;
       
        
        // Read before CompleteRound, which marks the stage completed when this win ends it.
        bool stageCompletedBefore = gameVars.currentStage.completed;
        
        // This guard makes the round complete, and results report, only once per match, however
        // many times the screen is opened.
        if(gameVars.calculatedWinnings == false)
        {
            gameVars.currentStage.CompleteRound(wonGame, gameVars.gotStar);
            
            // The dummy (tutorial) stage never reports to leaderboards or achievements.
            if(!gameVars.currentStage.isDummy)
                UpdateLeaderboardsAndAchievements(gameVars.currentStage, isChampionship, wonGame, gameVars.player1Points, gameVars.player2Points, gameVars.tds + gameVars.tackles, gameVars.tds, gameVars.returnMidField, gameVars.returnSafety);
        }
        
        
        
        
       
            
        
        // This is read after CompleteRound. A value of 1 is taken as the stage having ended, and a
        // larger value as the stage continuing to that round.
        int curRound = gameVars.currentStage.currentRound;
        
        if(curRound == 1)
            stageOver = true;
        
        // Winning the final round of the last stage is the only case that counts as finishing
        // every stage.
        bool isLastStage = (gameVars.currentStage.num == gameVars.numStagesActualNumber && stageOver);
      
       
        
       
        
        // Forfeit takes precedence over the score, so a forfeited match with more points still
        // shows FORFEITED.
        if(gameVars.forfeited)
        {
            wonOrLostTxt = "FORFEITED";
            FlurryAnalytics.Instance().LogEvent("GAME_FORFEITED");
        }
        else if(wonGame)
        {
            if(isLastStage)
                wonOrLostTxt = "WON EM' ALL";
            else
                wonOrLostTxt = "YOU WON!";
                
            FlurryAnalytics.Instance().LogEvent("GAME_WON");
        }
        else
        {
            wonOrLostTxt = "NICE EFFORT!";
            FlurryAnalytics.Instance().LogEvent("GAME_LOST");
        }
       
            
        player1NameTxt = gameVars.player1Name;
        player2NameTxt = enemyName;
        
        player1PointsTxt = gameVars.player1Points + "";
        player2PointsTxt = gameVars.player2Points + "";
        
        
        attemptsLblTxt = "RETURNS:";
        tdsLblTxt = "TOUCHDOWNS:";
        midfieldsLblTxt = "50 - 99 YDS:";
        decentLblTxt = "20 - 49 YDS:";
        poorLblTxt =  "0 - 19 YDS:";
        safetyLblTxt =  "SAFETIES:";
        
        tdBonusLblTxt = "TD BONUS";
        winBonusLblTxt = "WIN BONUS";
        prizeLblTxt =  "PRIZE";
        
        // The RETURNS count is touchdowns plus tackles; the yard-band counts are shown exactly as
        // stored.
        attemptsTxt = (gameVars.tds + gameVars.tackles) + "";
        tdsTxt = gameVars.tds + "";
        midfieldsTxt = gameVars.returnMidField + "";
        decentTxt = gameVars.returnDecent + "";
        poorTxt = gameVars.returnPoor + "";
        safetyTxt = gameVars.returnSafety + "";
        
        // Earnings have three parts: a fight bonus, a per-touchdown amount and the stage prize. A
        // replayed stage (one completed before this match) pays 25 per TD and a fight bonus of 50
        // to 74. A new stage pays 85 per TD and 235 to 274, since Random.Range with ints excludes
        // its upper bound.
        int earningsPerTD = 0;
        int earningsForFighting = 0;
        int earningsForBeatingOpponent = 0;
        
        
        
        if(stageCompletedBefore)
        {
            earningsPerTD = gameVars.tds * 25;
            earningsForFighting = UnityEngine.Random.Range(50, 75);
		}
        else
        {
        
            earningsPerTD = gameVars.tds * 85;
            earningsForFighting = UnityEngine.Random.Range(235, 275);
        }
        // A loss keeps the touchdown money but drops the fight bonus. The prize is paid only for a
        // win that ends the stage.
        if(wonGame)
        {
            if(stageOver)
                earningsForBeatingOpponent = gameVars.currentStage.prize;
        }
        else
            earningsForFighting = 0;
        
        // Example: on a new stage with 3 TDs, a fight bonus of 250 and no stage end, 250 + 255 + 0
        // = 505, or 1515 with the 3X box office.
        totalEarnings = earningsForFighting + earningsPerTD + earningsForBeatingOpponent;
        
        if(boxOfficeEnabled)
        	totalEarnings *= boxOfficeMultiplier;
        
        if(prizesDoubled)
        {
            // The row values are halved with integer division and marked X2. For example, a TD
            // bonus of 255 shows as $127 X2. The "n0" format adds group separators and drops
            // decimals.
            winBonusTxt = "$" + (earningsForFighting / 2).ToString("n0") + " X2";
            tdBonusTxt = "$" + (earningsPerTD / 2).ToString("n0") + " X2";
            prizeTxt =  "$" + (earningsForBeatingOpponent/2).ToString("n0") + " X2";
        }
        else
        {
            winBonusTxt = "$" + earningsForFighting.ToString("n0");
            tdBonusTxt = "$" + earningsPerTD.ToString("n0");
            prizeTxt =  "$" +  earningsForBeatingOpponent.ToString("n0");
        }
        
        
        
        totalEarningsTxt = "$" + totalEarnings.ToString("n0");
        
        // totalWins of 0 marks the player's first tutorial scrimmage. Only then is its forfeit,
        // win or loss logged.
        int curTutorialWins = 0;
        if(gameVars.currentStage.isDummy)
        {
       
	        stageTxt = "TUTORIAL";
	            
            roundTxt = "";
            
            curTutorialWins = PlayerPrefs.GetInt ("totalWins");
            if(curTutorialWins == 0)
            {
                if(gameVars.forfeited)
                    FlurryAnalytics.Instance().LogEvent("FORFEITED_TUT_SCRIM");
                else if(wonGame)
                    FlurryAnalytics.Instance().LogEvent("WON_TUT_SCRIM");
                else
                    FlurryAnalytics.Instance().LogEvent("LOST_TUT_SCRIM");
            }
        }
        else
        {
            // Real stages show their name and the display name of the round just played.
            stageTxt = gameVars.currentStage.name;
            roundTxt = gameVars.currentStage.GetRoundDisplayName(roundJustCompleted);
        }
      
        
        // Description precedence: a forfeit first, then the end of the stage, then advancement to
        // the next round.
        if (gameVars.forfeited)
        {
            descTxt = "ELIMINATED FROM TOURNAMENT";
        }
        else if (stageOver)
        {
            // A finished tutorial stage clears the round text and takes this path instead of the
            // win or loss messages.
            if(gameVars.currentStage.isDummy && !isLastStage)
            {
                descTxt = "TUTORIAL COMPLETED";
                roundTxt = ""; 
            }
            else
                if(wonGame)
                {
                    if(isLastStage)
                        descTxt = "MORE TOURNAMENTS COMING SOON!";
                    else
                        descTxt = "YOU WON THE TOURNAMENT!";
                }
                else
                {
                    if(isChampionship)
                        descTxt = "LOST CHAMPIONSHIP";
                    else
                        descTxt = "ELIMINATED FROM TOURNAMENT";
                }
        }
        else
        {
            // curRound is the next round here. Once it reaches the count of enemy names, the next
            // match is the championship.
            if(curRound >= gameVars.currentStage.enemyNames.length)
                descTxt = "ADVANCED TO CHAMPIONSHIP!";
            else
                descTxt = "ADVANCED TO NEXT ROUND!";
        }

        
        
     
        

        // Font sizes are fractions of the screen width. For example, on a 1080-pixel-wide screen
        // TeamName becomes (int)(0.095 × 1080) = 102. The Earning and LabelEarning sizes are
        // smaller when prizes are doubled and the texts carry the X2 suffix.
        guiSkin.GetStyle("TeamName").fontSize = (int)(0.095f * Screen.width);
        if(prizesDoubled)
        {
            guiSkin.GetStyle("Earning").fontSize = (int)(0.055f * Screen.width);
            guiSkin.GetStyle("LabelEarning").fontSize = (int)(0.05f * Screen.width);
        }
        else
        {
            guiSkin.GetStyle("Earning").fontSize = (int)(0.075f * Screen.width);
            guiSkin.GetStyle("LabelEarning").fontSize = (int)(0.055f * Screen.width);
        }
        guiSkin.GetStyle("TotalEarnings").fontSize = (int)(0.075f * Screen.width);
        guiSkin.GetStyle("TotalEarningsLbl").fontSize = (int)(0.045f * Screen.width);
        guiSkin.GetStyle("TotalEarningsClaimed").fontSize = (int)(0.075f * Screen.width);
        guiSkin.GetStyle("TotalEarningsClaimedLbl").fontSize = (int)(0.045f * Screen.width);
        guiSkin.GetStyle("RoundTxt").fontSize = (int)(0.040f * Screen.width);
        guiSkin.GetStyle("StageTxt").fontSize = (int)(0.035f * Screen.width);
        guiSkin.GetStyle("stat").fontSize = (int)(0.045f * Screen.width);
        guiSkin.GetStyle("LabelStat").fontSize = (int)(0.045f * Screen.width);
        guiSkin.GetStyle("box").fontSize = (int)(0.155f * Screen.width);
        guiSkin.GetStyle("Desc").fontSize = (int)(0.055f * Screen.width);
        
        
        
     
       
        
        // menuSounds stays null when no MenuSounds object was found.
        if (menuSounds != null) menuSounds.Play_high_pitched_light_sabor();



        
        
        
        
        
        // A revisit shows the final state at once. secondsAlive is past every reveal threshold and
        // every sound flag is already set, so no cash sounds replay.
        if (gameVars.calculatedWinnings == true)
        {
            secondsAlive = 10;
            playedCashEarningOneSound = true;
            playedCashEarningTwoSound = true;
            playedCashEarningThreeSound = true;
            playedCashEarningFourSound = true;
        }
        
        
        
        
        // Set last so that every check above sees the value from before this visit.
        gameVars.calculatedWinnings = true;
        
        
        
       
    }
    


    /// <summary>
    /// Credits the full totalEarnings. The analytics label is "round" followed by the round number
    /// plus "Winnings", for example round2Winnings, or scrimmageWinnings on the dummy stage. The
    /// total row then switches to its claimed styles.
    /// </summary>
    public virtual void ClaimWinnings ()
    {
        string eventStr = "round" + roundJustCompleted + "Winnings";
        
        if (gameVars.currentStage.isDummy)
            eventStr = "scrimmageWinnings";
        
        credit.AddCredits (totalEarnings, "reward", eventStr);
        
        
        
        totalEarningsLblStyle = "TotalEarningsClaimedLbl";
        totalEarningsStyle = "TotalEarningsClaimed";
        
    }
    
    
    public virtual void UpdateCredits()
    {
    
    }
    
   

    
    /// <summary>
    /// Only the reveal timer advances here; all drawing and sound timing happen in OnGUI.
    /// </summary>
    public virtual void Update()
    {

       secondsAlive += Time.deltaTime;



	}
    
    
    
    
    
    
    /// <summary>
    /// OnGUI can run more than once per frame for layout and repaint events. Sounds are therefore
    /// guarded by the played flags, not tied to individual calls.
    /// </summary>
    public virtual void OnGUI()
	{
	  
		GUI.skin = guiSkin;


		GUI.BeginGroup(areaNormalized);




		GUI.Box(wonOrLostBoxNorm, wonOrLostTxt);
		
        GUI.Box(descBGNorm, "");
        
        // After a win, the description is reset to white and its alpha set to |sin(8t)|, so it
        // pulses roughly every 0.39 seconds. After a loss, Desc keeps whatever colour the skin
        // already holds.
        if(wonGame)
        {
            guiSkin.GetStyle("Desc").normal.textColor = Color.white;
            
            float alpha = Mathf.Abs(Mathf.Sin(Time.time * 8));
		    Color textColor = guiSkin.GetStyle("Desc").normal.textColor;
		    guiSkin.GetStyle("Desc").normal.textColor = new Color(textColor.r,textColor.g,textColor.b, alpha);
        }
        
		GUI.Box(descBoxNorm, descTxt, "Desc"); 
		

		GUI.Box(roundBoxNorm, roundTxt, "RoundTxt"); 
		GUI.Box(stageBoxNorm, stageTxt, "StageTxt"); 
		
		if(replayButtonVisible)
		{
		    // GUI.Button returns true only on the event in which the click happens, so the replay
		    // starts once per click.
		    if (GUI.Button(replayButtonBoxNorm, "")) 
		    {
        		if (menuSounds != null) menuSounds.Play_select();

		        FlurryAnalytics.Instance().LogEvent("WATCHED_REPLAY");
		        
                AnalyticsCaller.NewDesignEvent("Everyplay:WatchReplay:Clicked", gameVars.currentStage.num);
                       
                Everyplay.PlayLastRecording();
        
               
		    }
		}
		
		

	    
		// The name and score boxes are drawn from copies of the normalized Rects.
		GUI.Box (new Rect (player1NameBoxNorm), player1NameTxt, "TeamName");
		GUI.Box (new Rect (player2NameBoxNorm), player2NameTxt, "TeamName");
		GUI.Box (new Rect (player1PointsBoxNorm), player1PointsTxt, "TeamPoints");
		GUI.Box (new Rect (player2PointsBoxNorm), player2PointsTxt, "TeamPoints");
        
        
        GUI.EndGroup();
        
        
        
        GUI.BeginGroup(areaMidNormalized);
        
        
        GUI.Box(attemptsLblBoxNorm, attemptsLblTxt, "LabelStat"); 
        GUI.Box(tdsLblBoxNorm, tdsLblTxt, "LabelStat"); 
        GUI.Box(midfieldsLblBoxNorm, midfieldsLblTxt, "LabelStat"); 
        GUI.Box(decentLblBoxNorm, decentLblTxt, "LabelStat"); 
        GUI.Box(poorLblBoxNorm, poorLblTxt, "LabelStat"); 
        GUI.Box(safetyLblBoxNorm, safetyLblTxt, "LabelStat"); 
		
		
		
        
        GUI.Box(attemptsBoxNorm, attemptsTxt, "Stat"); 
        GUI.Box(tdsBoxNorm, tdsTxt, "Stat"); 
        GUI.Box(midfieldsBoxNorm, midfieldsTxt, "Stat"); 
        GUI.Box(decentBoxNorm, decentTxt, "Stat"); 
        GUI.Box(poorBoxNorm, poorTxt, "Stat"); 
        GUI.Box(safetyBoxNorm, safetyTxt, "Stat"); 
		
		
		// The label style switches to its doubled variant together with the X2 value texts.
		String earnLblStyle = "LabelEarning";
		if(prizesDoubled)
		    earnLblStyle = "LabelEarningDoubled";
		
		// The TD bonus row always appears. The win bonus row appears only after a win, and the
		// prize row only after a win that ends the stage.
		if (secondsAlive > 0.5f)
		{
		    GUI.Box(tdBonusLblBoxNorm, tdBonusLblTxt, earnLblStyle);
    		GUI.Box(tdBonusBoxNorm, tdBonusTxt, "Earning");
    		if(!playedCashEarningOneSound)
    		{
    		    playedCashEarningOneSound = true;
    		    if (menuSounds != null) menuSounds.Play_lazer_gun();
    		}
		}
		
		if(wonGame)
		{
		    if (secondsAlive > 0.75f)
		    {
                GUI.Box (new Rect (winBonusLblBoxNorm), winBonusLblTxt,earnLblStyle);
                GUI.Box (new Rect (winBonusBoxNorm), winBonusTxt, "Earning");
                if(!playedCashEarningTwoSound)
                {
                    playedCashEarningTwoSound = true;
                    if (menuSounds != null) menuSounds.Play_lazer_gun();
                }
		    }
		    
		    
		    if(stageOver)
		    {
                if (secondsAlive > 1f)
                {
		            GUI.Box (new Rect (prizeLblBoxNorm), new GUIContent (prizeLblTxt, prizeIcon),earnLblStyle);
    		        GUI.Box (new Rect (prizeBoxNorm), prizeTxt, "Earning");
    		        
    		        if(!playedCashEarningThreeSound)
    		        {
    		            playedCashEarningThreeSound = true;
    		            if (menuSounds != null) menuSounds.Play_lazer_gun();
    		            if (menuSounds != null) menuSounds.Play_positive_sinth();
    		        }
                }
		    }
		}
		
		// The total row shows last. Its sound plays only when something was earned, so a total of
		// 0 appears silently.
		if (secondsAlive > 1.25f)
		{
		    String labelTotalEarnings = "TOTAL";
		    // With box office on the label reads, for example, "TOTAL 3X: ".
		    if(boxOfficeEnabled)
		        labelTotalEarnings += " " + boxOfficeMultiplier + "X: ";
		    GUI.Box (new Rect (totalEarningsBoxNorm), labelTotalEarnings, totalEarningsLblStyle);
            GUI.Box (new Rect (totalEarningsValueBoxNorm), totalEarningsTxt, totalEarningsStyle);
    		if(!playedCashEarningFourSound && totalEarnings > 0)
    		{
    		    playedCashEarningFourSound = true;
    		    if (menuSounds != null) menuSounds.Play_lazer_gun();
    		    if (menuSounds != null) menuSounds.Play_futuristic_cricket_sound();
    		}
		} 
		

        GUI.EndGroup();
        
        
	}
    
   
    
            
   
    


    
    
    /// <summary>
    /// Runs only when the player is signed in to Google Play Games. A championship win submits
    /// player1Points to the stage leaderboard and unlocks the stage achievement when their IDs are
    /// non-empty. Each threshold check below is independent, so 50 points unlocks the 30, 40 and 50
    /// achievements in the same call.
    /// </summary>
    void UpdateLeaderboardsAndAchievements(Stage stage, bool isChampionship, bool won, int player1Points, int player2Points, int attempts, int tds, int midfieldReturns, int safeties)
    {
        
        if (GoogleGPGS.Instance().IsUserLoggedIn())
        {
        
            if(isChampionship)
            {
               
                if(won)
                {
                   
                    if(stage.googleLeaderboardId != null && stage.googleLeaderboardId != "")
                        GoogleGPGS.Instance().SubmitScore(stage.googleLeaderboardId, player1Points);
                        
                    if(stage.googleAchievementId != null && stage.googleAchievementId != "")
                        GoogleGPGS.Instance().UnlockAchievement(stage.googleAchievementId);
                   
                }
            }
            
        
            if(player1Points == 19)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_19");
            }
            
            // Counts as true for any match where every return was a touchdown, including a match
            // with 0 returns and 0 TDs.
            if((attempts) == tds)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_RETURNS_TD");
            }
            
            if(won == true && tds == 0)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_NO_TD");
            }
            
            if(won == true && safeties >= 1)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_SAFETIES_1");
            }
            
            if(won == true && safeties >= 3)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_SAFETIES_3");
            }
            
            if(won == true && safeties >= 5)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_SAFETIES_5");
            }
            
            if(player1Points >= 30)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_POINTS_30");
            }
            
            if(player1Points >= 40)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_POINTS_40");
            }
            
            if(player1Points >= 50)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_POINTS_50");
            }
            
            if(player1Points >= 75)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_POINTS_75");
            }
            
            if(player1Points >= 100)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_POINTS_100");
            }
            
            if(attempts >= 8)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_RETURNS_8");
            }
            
            if(attempts >= 10)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_RETURNS_10");
            }
            
            if(attempts >= 12)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_RETURNS_12");
            }
            
            if(attempts >= 14)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_RETURNS_14");
            }
            
            if(tds >= 5)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_TDS_5");
            }
            
            if(tds >= 7)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_TDS_7");
            }
            
            if(tds >= 10)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_TDS_10");
            }
            
            // midfieldReturns receives returnMidField, the count of 50-99 yard returns.
            if(midfieldReturns >= 5)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_MIDFIELD_5");
            }
            
            if(midfieldReturns >= 7)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_MIDFIELD_7");
            }
            
            if(midfieldReturns >= 10)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_MIDFIELD_10");
            }
            
            // Margins compare the two scores directly. For example, 31 to 21 unlocks the 10-point
            // margin but not the 20-point one.
            if((player1Points) >= (10 + player2Points))
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_MARGIN_10");
            }
            
            if((player1Points) >= (20 + player2Points))
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_MARGIN_20");
            }
            
            // Every reported match unlocks either the win or the loss achievement.
            if(won)
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN");
            }   
            else
            {
                GoogleGPGS.Instance().UnlockAchievement("YOUR_ACHIEVEMENT_ID_LOSS");
            }
            
            
            // Two achievements advance by one per reported match, and a third by the points scored
            // in it.
            GoogleGPGS.Instance().IncrementAchievement("YOUR_ACHIEVEMENT_ID_INCREMENTAL_1", 1);
            
            GoogleGPGS.Instance().IncrementAchievement("YOUR_ACHIEVEMENT_ID_INCREMENTAL_2", 1);
            
            GoogleGPGS.Instance().IncrementAchievement("YOUR_ACHIEVEMENT_ID_INCREMENTAL_3", player1Points);
            
        }
    }	
}
