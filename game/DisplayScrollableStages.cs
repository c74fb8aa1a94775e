/*
 * Shows the list of stages as a scrollable menu drawn with Unity's immediate-mode GUI, and starts
 * the chosen stage. Start reads the stages and the saved tournament number from GameVars and
 * PlayerPrefs. Update handles single-finger dragging, coasting and taps. Each frame OnGUI sizes
 * the window, and DoWindow draws the rows. Taps from Update and button clicks from DoWindow (on
 * platforms other than iPhone) both start the GoToGame coroutine, which runs its checks, fades out
 * and loads the next scene. Update and GUI.BeginScrollView both write scrollPosition, and
 * IsTouchInsideList relies on the windowRect and listSize values from the last OnGUI call.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class DisplayScrollableStages : MonoBehaviour
{
	public GUISkin guiSkin;
	/// <summary>
	/// Row index under the finger when the touch began, or -1 when no row is chosen.
	/// </summary>
	private int selected = -1;
	/// <summary>
	/// Coasting speed in pixels per second. Update applies it only while no single touch is active,
	/// and it is cleared when a touch begins.
	/// </summary>
	private float scrollVelocity;
	/// <summary>
	/// Vertical drag added up since the touch began. A release counts as a tap only while this
	/// stays strictly between -20 and 20.
	/// </summary>
	private float scrollDistance;
	private float timeTouchPhaseEnded;
	private float previousDelta = 0;
	public Vector2 scrollPosition;
	public float inertiaDuration = 0.75f;
	public Vector2 rowSize;
	public Vector2 windowMargin;
	public Vector2 listMargin;
	private Rect windowRect;
	private Vector2 listSize;
	/// <summary>
	/// True from Start until the end of the first DoWindow pass. While it is set, every row is
	/// drawn and the list may jump to an active row.
	/// </summary>
	private bool firstLoad;
	public Texture prizeIcon;
	public Texture prizeCompletedIcon;
	public Texture prizeNotCompletedIcon;
	public Texture specialPrizeCompletedIcon;
	public Texture specialPrizeIcon;
	public Texture checkmarkIcon;
	public Texture footballIcon;
	public Texture learnIcon;
	public Texture lockedIcon;
	public Texture bracketIcon;
	public Texture starIcon;
	public Texture starAchievedIcon;
	public int rowMargin ;
	public Rect box ;
	private Rect boxNormalized;
	private Stage[] stages;
	private GameVars gameVars;
	private int currentStageNum;
	private bool stageHasBeenSelected;
	/// <summary>
	/// Seconds since Start. It drives the fade-in of a newly unlocked row.
	/// </summary>
	private float timer = 0.0f;
	private float fadeNewRoundInDelay = 0.5f;
	private bool fadeInSoundPlayed;
	/// <summary>
	/// Stage number of a saved tournament, or -1 when there is none. A value from 1 to 99 greys out
	/// and blocks every other stage.
	/// </summary>
	private int persistedTournament = -1;
	private bool prizesDoubled;
	/// <summary>
	/// Set by GoToGame when there are too few stars. Update clears it after 1.5 seconds.
	/// </summary>
	private bool showStarReqMsg;
	private float showStarReqMsgTimer;
	private bool starReqOff;

	public virtual void  Start () //gets called when the scene loads exactly once
	{
		GameObject gmvarsGo = GameObject.Find("GameVars");
		gameVars = (GameVars) gmvarsGo.GetComponent(typeof(GameVars));
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so the key is seeded with -1 to mean no
		// tournament.
		if(!PlayerPrefs.HasKey(ScoreBoard.PERSISTED_TOURNAMENT_KEY)) PlayerPrefs.SetInt(ScoreBoard.PERSISTED_TOURNAMENT_KEY, -1);
		
		// Compares the short day name in the invariant culture; Sunday enables the doubled-prize
		// display.
		if(System.DateTime.Now.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture) == "Sun") prizesDoubled = true;
		
		persistedTournament = PlayerPrefs.GetInt(ScoreBoard.PERSISTED_TOURNAMENT_KEY);
		firstLoad = true;
		// When no stage has been played yet, currentStageNum keeps its default of 0.
		if(gameVars.currentStage != null) currentStageNum = gameVars.currentStage.num;
		stages = gameVars.GetStages();
		

		//first time launching game
		if(PlayerPrefs.GetInt("FIRST_STAGES_LAUNCH") == 0) PlayerPrefs.SetInt("FIRST_STAGES_LAUNCH", 1);
		
		if(PlayerPrefs.GetInt("STAR_REQ_OFF") == 1) starReqOff = true;
	}
	
	public virtual void  Update () //gets called once per frame
	{
		timer += Time.deltaTime;
		
		if(showStarReqMsg)
		{
			showStarReqMsgTimer += Time.deltaTime;
			if(showStarReqMsgTimer > 1.5f)
			{
				showStarReqMsgTimer = 0;
				showStarReqMsg = false;
			}
		}
		
		// No touches or several touches drop the selection and let the list coast.
		if(Input.touchCount != 1)
		{
			selected = -1;
			
			if(scrollVelocity != 0)
			{
				float time = Time.time;
			    time -= timeTouchPhaseEnded;
			    // Mathf.Lerp clamps time to 0..1. With inertiaDuration 0.75, time is elapsed/0.75,
			    // and the velocity is zeroed once time reaches 0.75, which is 0.5625 seconds after
			    // release.
			    time = time / (inertiaDuration);
			
			    float speed = Mathf.Lerp(scrollVelocity, 0, time);
			    scrollPosition.y += speed * Time.deltaTime;
			
				if(time >= inertiaDuration) scrollVelocity = 0;
			}
		}
		else
		{
			Touch touch = Input.touches[0];
			bool touchInList = IsTouchInsideList(touch.position);
			
			// A new touch inside the list picks a row and resets all drag tracking.
			if(touch.phase == TouchPhase.Began && touchInList != false)
			{
				selected = TouchToRowIndex(touch.position);
				previousDelta = 0;
				scrollVelocity = 0;
				scrollDistance = 0;
			}
			else if(touch.phase == TouchPhase.Canceled || touchInList == false)
			{
				// Reached on cancel or on any phase outside the list. Clearing selected stops a
				// later release from counting as a tap.
				selected = -1;
				previousDelta = 0;
			}
			else if( touch.phase == TouchPhase.Moved && touchInList != false )
			{
				// Screen y grows upward and GUI y grows downward, so adding the finger's delta
				// makes the content follow the finger.
				previousDelta = touch.deltaPosition.y;
				scrollPosition.y += touch.deltaPosition.y;
				scrollDistance += touch.deltaPosition.y;
			}
			else if( touch.phase == TouchPhase.Ended )
			{
				if(touchInList != false)
				{
					timeTouchPhaseEnded = Time.time;
					
					// For example, a 15-pixel drag still counts as a tap, but a 25-pixel drag is a
					// scroll.
					if(selected > -1 && scrollDistance > -20 && scrollDistance < 20)
					{
						int index = selected;
						if(index < 0) index = 0;
						// GoToGame also indexes stages with this number, so the row index is
						// passed straight through.
						Stage stage = stages[index];
						// Empty branch: a tap is ignored when the stage is locked or another
						// tournament from 1 to 99 is waiting.
						if((stage.locked == true) || (stage.num != persistedTournament && persistedTournament > 0 && persistedTournament < 100)) {} // a resumable tournament is waiting to be completed
						else StartCoroutine(GoToGame(index));
					}
				}
			}
		}
	}
	
	public virtual void  OnGUI () 
	{
		GUI.skin = guiSkin;
		
		// The window top sits at windowMargin.y times the screen height, less half of box.height,
		// and the window reaches the screen bottom. With a height of 960, windowMargin.y 0.2 and
		// box.height 100, y = 192 - 50 = 142 and the height is 818.
		windowRect = new Rect (windowMargin.x * Screen.width - (box.width * 0.5f),
			windowMargin.y * Screen.height - (box.height * 0.5f),
			(Screen.width + 5),
			Screen.height - (windowMargin.y  * Screen.height - (box.height * 0.5f)));
		listSize = new Vector2(windowRect.width - 2 * listMargin.x, windowRect.height);
		
		// GUI.Window calls DoWindow with window id 0 to draw the contents.
		GUI.Window (0, windowRect, DoWindow, string.Empty);
	}

	public virtual void DoWindow(int windowID)
	{
		// Stages are loaded in Start. ExecuteInEditMode can run OnGUI before that has happened.
		if(stages == null) return;
		
		//scrollable list
		Rect visibleList = new Rect(listMargin.x,
			listMargin.y,
			listSize.x,
			listSize.y);
		
		// The content height is the number of rows times the row step. For example, 40 stages with
		// a 120 row and a 10 margin give 5200.
		Rect allViews = new Rect(0, 0, (rowSize.x), stages.Length * (rowSize.y + rowMargin));
		scrollPosition = GUI.BeginScrollView(visibleList, scrollPosition, allViews, false, false);
		
		
		var rowX = Screen.width*0.01f;
		
		// visibleButton is the right-hand padlock area and visibleBox spans the whole row. Both
		// move down one row step at the end of each loop pass. With a screen width of 1000, rowX
		// is 10, so x is 805 and the width is 175.
		Rect visibleButton = new Rect(Screen.width - 185 - rowX, 0, 185 - rowX, rowSize.y);
		Rect visibleBox = new Rect(0, 0, Screen.width, rowSize.y);
		
		// add a button, box, label for each stage
		for(int i=0;i<stages.Length;i++) 
		{
			Stage stage = stages[i];

			//check if visible before displaying
			if ((visibleButton.yMax >= scrollPosition.y && visibleButton.yMin <= scrollPosition.y + visibleList.height) || firstLoad)
			{
				// Rows outside the viewport are skipped unless firstLoad is set, so their controls
				// are not created.
				bool clicked = false;
				
				bool active = (JustPlayedAStage() && currentStageNum == i) || persistedTournament == i;
				// Setting the scroll to this row's top brings it to the top of the view.
				if(firstLoad && JustPlayedAStage() && currentStageNum == i) scrollPosition.y = visibleButton.y; //center on the stage just played
				bool justUnlocked = JustUnlockedThisStage(i);
				string currentRoundName = string.Empty;
				string enemyName = string.Empty;
				string yourName = string.Empty;
				
				if(!stage.isTutorial)
				{
					// A currentRound past the last round means the championship, and
					// currentRound-1 gives the last opponent.
					if(stage.currentRound >= stage.enemyNames.length)
					{
						currentRoundName = "CHAMPIONSHIP";
						enemyName = (string) stage.enemyNames[stage.currentRound-1];
						yourName = gameVars.player1Name;
						// This changes the shared Stage object, so the padlock check below and
						// GoToGame both let it through.
						stage.starReq = 0; //can always cont. to next round
						if(firstLoad && !JustPlayedAStage() && persistedTournament == -1) scrollPosition.y = visibleButton.y; //center on this continuable stage
						
					}
					else if(stage.currentRound > 1)
					{
						currentRoundName = stage.GetCurrentRoundDisplayName();
						enemyName = (string) stage.enemyNames[stage.currentRound-1];
						yourName = gameVars.player1Name;
						stage.starReq = 0; //can always cont. to next round
						if(firstLoad && !JustPlayedAStage() && persistedTournament == -1) scrollPosition.y = visibleButton.y; //center on this continuable stage
					}
				}
				
				// Each of these assignments overwrites the ones before it, so the last matching
				// row in the loop sets the starting scroll.
				if(firstLoad && persistedTournament == i) scrollPosition.y = visibleButton.y; //center on this continuable stage
				
				string stageName = stage.name;
				if(stage.num == persistedTournament)
				{
					stageName = stageName + ": RESUME";
					stage.starReq = 0; //can continue a tournament, so always allow it
				}
				
				if(stage.isTutorial) clicked = GUI.Button(visibleBox, "TUTORIAL\n(COMPLETED)");
				else
				{
					// The active_stage style highlights a tournament in progress or a newly
					// unlocked stage.
					if((active && stage.currentRound > 1) || justUnlocked) clicked = GUI.Button(visibleBox, stageName, "active_stage");
					else clicked = GUI.Button(visibleBox, stageName);
				}
				
				Texture prizeImg = prizeCompletedIcon;
				string prizeStr = stage.prize.ToString("n0");
				string prizeStrStyle;
				if(stage.prize > 0)
				{
					prizeStrStyle = "Prize";
					if(prizesDoubled)
					{
						prizeStrStyle = "PrizeDoubled";
						// Shows half the prize plus a multiplier. For example, a prize of 1000
						// shows "500 X2", and integer division turns 1001 into 500 as well.
						prizeStr = (stage.prize/2).ToString("n0") + " X2";
					}
					Texture currentPrizeIcon = prizeIcon;
					
					// These row indices get the special prize icon and the doubled style.
					switch(i)
					{
						case 4:
						case 7:
						case 10:
						case 13:
						case 16:
						case 19:
						case 22:
						case 29:
						case 38:
							currentPrizeIcon = specialPrizeIcon;
							prizeStrStyle = "PrizeDoubled";
							prizeImg = specialPrizeCompletedIcon;
							break;
						default:
							currentPrizeIcon = prizeIcon;
							break;
					}
					
					GUI.Box(visibleBox, new GUIContent("$" + prizeStr, currentPrizeIcon), prizeStrStyle);
					
					//player won money
					Rect iconBox = new Rect (visibleBox.x, visibleBox.y + rowSize.y / 4.0f, visibleBox.width, visibleBox.height - rowSize.y / 4.0f);
					if(stage.completed) 
					{
						GUI.Box(iconBox, new GUIContent(string.Empty, prizeImg), prizeStrStyle);
						stage.starReq = 0; //completed, so always allow it
					}
					else GUI.Box(iconBox, new GUIContent(string.Empty, prizeNotCompletedIcon), prizeStrStyle);
					
					//stars requirement
					if(stage.num >= 1) //not the tutorial
					{
						// The three star slots sit 100, 180 and 260 pixels from the row's left
						// edge.
						Rect icon1Box = new Rect (visibleBox.x + 100, visibleBox.y + rowSize.y / 4.0f, visibleBox.width, visibleBox.height - rowSize.y / 4.0f);
						if(stage.gotStarRound1) GUI.Box(icon1Box, new GUIContent(string.Empty, starAchievedIcon), "Star");
						else GUI.Box(icon1Box, new GUIContent(string.Empty, starIcon), "Star");
						
						Rect icon2Box = new Rect (visibleBox.x + 180, visibleBox.y + rowSize.y / 4.0f, visibleBox.width, visibleBox.height - rowSize.y / 4.0f);
						if(stage.gotStarRound2) GUI.Box(icon2Box, new GUIContent(string.Empty, starAchievedIcon), "Star");
						else GUI.Box(icon2Box, new GUIContent(string.Empty, starIcon), "Star");
						
						Rect icon3Box = new Rect (visibleBox.x + 260, visibleBox.y + rowSize.y / 4.0f, visibleBox.width, visibleBox.height - rowSize.y / 4.0f);
						if(stage.gotStarRound3) GUI.Box(icon3Box, new GUIContent(string.Empty, starAchievedIcon), "Star");
						else GUI.Box(icon3Box, new GUIContent(string.Empty, starIcon), "Star");
					}
				}
				
				if(currentRoundName != string.Empty)
				{
					// Anchored 355 pixels from the row's right edge and 465 wide, so the bracket
					// preview reaches past the row.
					Rect previewBox = new Rect(visibleBox.width - 355, visibleBox.y, 465, visibleBox.height);
					
					GUI.Box(previewBox, new GUIContent(string.Empty, bracketIcon), "RoundImg");
					if(currentRoundName == "CHAMPIONSHIP") GUI.Box(previewBox, currentRoundName, "ChampionshipRoundName");
					else GUI.Box(previewBox, currentRoundName, "RoundName");
					GUI.Box(previewBox, yourName, "YourName");
					GUI.Box(previewBox, enemyName, "EnemyName");
				}
				
				//lock stage icon & star requirement
				if(stage.locked)
				{
				}
				else if(stage.starReq > Stages.totalStarsGot && !starReqOff)
				{
					// For an unlocked stage that needs more stars than the player has, this draws
					// a padlock and the star count, plus the hint while showStarReqMsg is set.
					GUI.Box(visibleButton, new GUIContent(string.Empty, lockedIcon));
					GUI.Box(visibleButton, new GUIContent(stage.starReq + string.Empty, starAchievedIcon), "StarReq");
					if(showStarReqMsg) GUI.Box(visibleBox, "COLLECT MORE STARS TO UNLOCK", "StarReqMsg");
				}
				
				// On iPhone these clicks are ignored, and taps are handled in Update instead.
				if (clicked && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					if((stage.locked == true) || (stage.num != persistedTournament && persistedTournament > 0 && persistedTournament < 100)) {} // a resumable tournament is waiting to be completed
					else StartCoroutine(GoToGame(stage.num));
				}
				
				//dim to greyed out
				if( stage.locked ||
					(stage.num != persistedTournament && persistedTournament > 0 && persistedTournament < 100))//a resumable tournament is waiting to be completed
				{
					GUI.Box(new Rect(visibleBox.x, visibleBox.y, Screen.width, visibleBox.height), string.Empty, "GreyedOut");
				}
				else if(justUnlocked)
				{
					// alpha = 0.5 + 1 - timer. It stays clamped at 1 until timer reaches 0.5,
					// falls to 0 at 1.5 seconds, and the chime plays on the first frame it falls
					// below 1.
					float alpha = fadeNewRoundInDelay + (1.0f - timer / 1.0f);
					
					if(alpha < 0) alpha = 0;
					else if(alpha > 1.0f) alpha = 1.0f;
					else if(fadeInSoundPlayed == false && alpha < 1.0f)
					{
						fadeInSoundPlayed = true;
						
						GameObject soundsGo = GameObject.Find("MenuSounds");
						soundsGo.SendMessage("Play_golden_chimes");
					}
					
					GUI.color = new Color (1, 1, 1, alpha);
					GUI.Box(new Rect(visibleBox.x, visibleBox.y, Screen.width, visibleBox.height), string.Empty, "GreyedOut");
					// Resets the tint so later rows are not drawn with this alpha.
					GUI.color = new Color (1, 1, 1, 1);
				}
			}
			
			//go next row
			visibleButton.y += (rowSize.y + rowMargin);
			visibleBox.y += (rowSize.y + rowMargin);
		}
		
		//end scrollable list
		GUI.EndScrollView();
		
		// Cleared only after the first full pass, so every centering rule runs once.
		firstLoad = false;
	}
	
	public virtual IEnumerator  GoToGame (int stageNum) 
	{
		//if something is visible (and possibly covering the screen), cancel going to next screen
		GameObject buyCashBox = GameObject.Find("PopupBuyCashBox");
		// An open cash popup may cover the list, so the call does nothing.
		if(buyCashBox != null)
		{
			PopupCashBox popupComponent = (PopupCashBox) buyCashBox.GetComponent(typeof(PopupCashBox));
			if(popupComponent.isVisible) yield break;
		}
		
		//debounce repetitive clicks
		if(stageHasBeenSelected) yield break;
		
		GameObject soundGo = GameObject.Find("MenuSounds");
		soundGo.SendMessage("Play_select");
		
		Stage stage = stages[stageNum];
		if(stage.starReq > Stages.totalStarsGot && !starReqOff)
		{
			showStarReqMsg = true;
			showStarReqMsgTimer = 0;
			yield break;
		}
		// This is set only after the star check passes, so a blocked click can be tried again.
		// Once it is set, later calls exit early.
		stageHasBeenSelected = true;
		
		GameObject go = GameObject.Find("SceneFader");
		go.SendMessage("FadeToBlack");
		
		// The next scene reads the selected stage from GameVars and from PlayerPrefs.
		gameVars.currentStage = stage;
		PlayerPrefs.SetInt("CURRENT_STAGE_NUM", stage.num);
		
		//show vungle ad next click
		int vunglePrize = (stage.prize / 10) * stage.currentRound;
		// vunglePrize is prize/10 times the round, and Random.Range excludes its upper bound. A
		// prize of 5000 in round 1 gives 500, which is capped to 280..379. A prize of 4000 in
		// round 3 gives 1200, which becomes 900..1099.
		if(stage.currentRound == 1 && vunglePrize > 280) vunglePrize = 280 + Random.Range(0, 100);
		if(stage.currentRound == 2 && vunglePrize > 500) vunglePrize = 500 + Random.Range(0, 150);
		if(vunglePrize > 900) vunglePrize = 900 + Random.Range(0, 200);
		
		var gamesPlayed = PlayerPrefs.GetInt("totalWins") + 
			PlayerPrefs.GetInt("totalForfeits") +
			PlayerPrefs.GetInt("totalLosses");
		// With fewer than 4 games played, the value is set to zero.
		if(gamesPlayed >= 4)
		{
		}
		else vunglePrize = 0;
		
		PlayerPrefs.SetInt("vunglePrize", vunglePrize);
		GameObject adMediation = GameObject.Find("AdMediation");
		if(adMediation != null) adMediation.SendMessage("ReqVid");
		
		//make sure time is not frozen (if stage quit in middle of a play)
		if(Time.timeScale == 0) Time.timeScale = 1.0f;
		
		// WaitForSeconds runs on scaled time, so this wait would never end if timeScale had not
		// been reset above. The short delay lets the fade and the sound start.
		yield return new WaitForSeconds (0.254f);	
		
		// The tutorial goes straight to the Game scene, and every other stage goes through Matchup
		// first.
		if(stage.isTutorial) Application.LoadLevel("Game");
		else Application.LoadLevel("Matchup");
	}

	public virtual bool JustPlayedAStage()
	{
		// Stage number 999, which EndzoneColor treats as a matchup, does not count as a played
		// stage.
		return (gameVars.currentStage != null && currentStageNum != 999);
	}

	public virtual bool JustUnlockedThisStage(int iRow)
	{
		var stage = stages[iRow];
		Stage prevStage = null;
		// Rows 0 and 1 never count as just unlocked, because the previous stage is only looked up
		// from row 2 onward.
		if(iRow >= 2) prevStage = stages[iRow-1];
		
		return prevStage != null && prevStage.currentRound == 1 && prevStage.numCompleted == 1 && stage.isNew;
	}

	public virtual int TouchToRowIndex (Vector2 touchPos) //converts finger position to row index in the scrollable list
	{
		//e.g. first row of stage list is at index 0 (zero)
		int index = -1;
		
		//need to adjust here, because finger y pos. is opposite of list y pos., hence the 'height -'
		float diffY = Screen.height - touchPos.y;
		
		//add user scrolled y
		diffY += scrollPosition.y;
		
		//adjust for windowbox y within screen
		diffY -= (windowMargin.y * Screen.height - (box.height * 0.5f));
		
		//adjust for list y within windowbox
		diffY -= listMargin.y;
		
		// Casting truncates toward zero. With a height of 960, a touch at y 700 gives 260, plus a
		// 100 scroll gives 360, minus the window y of 142 gives 218, minus a listMargin.y of 10
		// gives 208, and 208 / 130 gives row 1.
		index = (int)(diffY / (rowSize.y + rowMargin));
		index = Mathf.Min(index, stages.Length - 1);
		
		return index;
	}

	public virtual bool IsTouchInsideList (Vector2 touchPos)
	{
		// Touch y is measured from the bottom of the screen, so it is flipped to match GUI
		// coordinates.
		Vector2 touchPosFromBottomLeft = new Vector2(touchPos.x, Screen.height - touchPos.y);
		// This uses windowRect and listSize from the most recent OnGUI call.
		bool inside = new Rect(listMargin.x + windowRect.x,
			listMargin.y + windowRect.y,
			listSize.x,
			listSize.y).Contains(touchPosFromBottomLeft);
		
		return inside;
	}

	public virtual void  Main () {}
}
