/*
 * Builds the pre-match screen that compares the player's team with the current opponent, then
 * starts the match scene. Start reads skills and stage data from the shared GameVars object and
 * derives opponent ratings from stage progress. It then rescales both sides into the 0–1 shares
 * that the bars show, and this must happen before NormalizeElements turns the inspector rects and
 * those shares into pixel rects. ShowMatchupInfo fills in the texts, OnGUI draws every frame, and
 * the play button runs StartMatch, which lets the "Game" scene that Start began loading in the
 * background take over. Dummy stages hide the comparison panel by leaving the tournament text
 * empty.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisplayMatchup : MonoBehaviour {
	public GUISkin guiSkin;
	
	public Rect area;
	private Rect areaNorm;
	
	public Rect box;
	private Rect boxNorm;
	
	public Rect bgBox;
	private Rect bgBoxNorm;
	
	public Rect roundBox;
	private Rect roundBoxNorm;
	private string round;
	
	public Rect tournamentBox;
	private Rect tournamentBoxNorm;
	/// <summary>
	/// Stays empty for dummy stages. OnGUI uses that emptiness to decide whether to draw the
	/// comparison bars, the round and tournament texts and the powerup icons.
	/// </summary>
	private string tournament;
	
	public Rect comparisonBgBox;
	private Rect comparisonBgBoxNorm;
	
	public Rect vsBox;
	private Rect vsBoxNorm;
	
	public Rect team1Box;
	private Rect team1BoxNorm;
	private string team1;
	
	public Rect team2Box;
	private Rect team2BoxNorm;
	private string team2;
	
	public Rect playButton;
	private Rect playButtonNorm;
	
	public Rect qBox;
	private Rect qBoxNorm;
	
	public Texture qDividerIcon;
	
	/// <summary>
	/// Player ratings after the band reduction in Start, and each rating's share of the
	/// player-plus-opponent sum, from 0 to 1. TotalPerc is the mean of the four shares.
	/// </summary>
	private float p1skillsStrength, p1skillsStrengthPerc;
	private float p1skillsAgility, p1skillsAgilityPerc;
	private float p1skillsSpeed, p1skillsSpeedPerc;
	private float p1skillsSize, p1skillsSizePerc;
	private float p1skillsTotalPerc;
	
	private float p2skillsStrength;
	private float p2skillsAgility;
	private float p2skillsSpeed;
	private float p2skillsSize;
	
	/// <summary>
	/// Height of one comparison row as a fraction of qBox.height. GetQualityRowRect multiplies both
	/// by Screen.height.
	/// </summary>
	public float qRowHeightPercent;
	private Rect qPowerLabelNorm;
	private Rect qPowerBarBgNorm;
	private Rect qPowerBarFillNorm;
	
	private Rect qSpeedLabelNorm;
	private Rect qSpeedBarBgNorm;
	private Rect qSpeedBarFillNorm;
	
	private Rect qAgilityLabelNorm;
	private Rect qAgilityBarBgNorm;
	private Rect qAgilityBarFillNorm;
	
	private Rect qSizeLabelNorm;
	private Rect qSizeBarBgNorm;
	private Rect qSizeBarFillNorm;
	
	private Rect qOverallLabelNorm;
	private Rect qOverallBarBgNorm;
	private Rect qOverallBarFillNorm;
	
	public Rect powerupsBox;
	public float powerupsWidthPercent;
	public float powerupsHeightPercent;
	private Rect powerupsBoxNorm;
	private Rect powerupsIcon1BoxNorm;
	private Rect powerupsIcon2BoxNorm;
	private Rect powerupsIcon3BoxNorm;
	private Rect powerupsIcon4BoxNorm;
	public Texture[] powerUpIcons;
	
	private GameVars gameVars;
	
	public GameObject nagPopupPrefab;
	/// <summary>
	/// Set once the play button is pressed. It hides the button, so StartMatch cannot be started a
	/// second time.
	/// </summary>
	private bool startingMatch;
	/// <summary>
	/// Background load of the Game scene, held back from activating until StartMatch releases it.
	/// </summary>
	private AsyncOperation async;
	
	public DisplayMatchup() {
		// Starts empty so that the emptiness check in OnGUI works for dummy stages, where
		// ShowMatchupInfo never sets it.
		tournament = string.Empty;
	}
	
	public virtual void Start() {
		GameObject.Find("SceneFader").SendMessage("FadeFromBlack");
		
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		
		gameVars.calculatedWinnings = false;
		
		// Player strength is the sum of the blockers' and the returner's strength. Agility and
		// speed come from the returner only, and size comes from the blockers only.
		p1skillsStrength = System.Convert.ToSingle(gameVars.skillsBlockers[Equipment.TYPE_STRENGTH]) + System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_STRENGTH]);
		p1skillsAgility = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_AGILITY]);
		p1skillsSpeed = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_SPEED]);
		p1skillsSize = System.Convert.ToSingle(gameVars.skillsBlockers[Equipment.TYPE_SIZE]);
		
		var stageNum = (float) gameVars.currentStage.num;
		
		// special case for dummy game
		if(gameVars.currentStage.isDummy) {
			// Dummy stages rate the opponent as if it were stage 1.
			stageNum = 1.0f;
			
			var backButton = GameObject.Find("ButtonBack");
			if(backButton != null)
				Destroy(backButton);
			
			// shift middle elements over
			comparisonBgBox.y = 0.18f;
			comparisonBgBox.height = 0.15f;
			vsBox.y = 0.22f;
			team1Box.y = 0.22f;
			team2Box.y = 0.22f;
		}
		
		var totalStages = (float) gameVars.numStages;
		
		// The opponent's base rating grows with stage progress and round. For stage 2 of 4 in
		// round 3, it is 0.5 × (25 + 12) = 18.5, which gives strength 40.7, agility and speed
		// 18.5, and size 33.3.
		var general = (stageNum / totalStages) * (25 + (gameVars.currentStage.currentRound * 4));
		
		p2skillsStrength = general * 2.2f;
		p2skillsAgility = general;
		p2skillsSpeed = general;
		p2skillsSize = general * 1.8f;
		
	// resize player skills and opponent skills proportionally
		if(p1skillsStrength > 40.0f) {
			p1skillsStrength -= 35;
			p2skillsStrength -= 35;
		} else if(p1skillsStrength > 30.0f) {
			p1skillsStrength -= 25;
			p2skillsStrength -= 25;
		} else if(p1skillsStrength > 20.0f) {
			p1skillsStrength -= 15;
			p2skillsStrength -= 15;
		} else if(p1skillsStrength > 15.0f) {
			p1skillsStrength -= 10;
			p2skillsStrength -= 10;
		} else if(p1skillsStrength > 10.0f) {
			p1skillsStrength -= 5;
			p2skillsStrength -= 5;
		}
		
		// Only the opponent value is floored. The negated test also catches NaN, so a negative or
		// NaN opponent value becomes 0.1.
		if(!(p2skillsStrength >= 0))
			p2skillsStrength = 0.1f;
		
		if(p1skillsAgility > 40.0f) {
			p1skillsAgility -= 35;
			p2skillsAgility -= 35;
		} else if(p1skillsAgility > 30.0f) {
			p1skillsAgility -= 25;
			p2skillsAgility -= 25;
		} else if(p1skillsAgility > 20.0f) {
			p1skillsAgility -= 15;
			p2skillsAgility -= 15;
		} else if(p1skillsAgility > 15.0f) {
			p1skillsAgility -= 10;
			p2skillsAgility -= 10;
		} else if(p1skillsAgility > 10.0f) {
			p1skillsAgility -= 5;
			p2skillsAgility -= 5;
		}
		
		if(!(p2skillsAgility >= 0))
			p2skillsAgility = 0.1f;
		
		if(p1skillsSpeed > 40.0f) {
			p1skillsSpeed -= 35;
			p2skillsSpeed -= 35;
		} else if(p1skillsSpeed > 30.0f) {
			p1skillsSpeed -= 25;
			p2skillsSpeed -= 25;
		} else if(p1skillsSpeed > 20.0f) {
			p1skillsSpeed -= 15;
			p2skillsSpeed -= 15;
		} else if(p1skillsSpeed > 15.0f) {
			p1skillsSpeed -= 10;
			p2skillsSpeed -= 10;
		} else if(p1skillsSpeed > 10.0f) {
			p1skillsSpeed -= 5;
			p2skillsSpeed -= 5;
		}
		
		if(!(p2skillsSpeed >= 0))
			p2skillsSpeed = 0.1f;
		
		if(p1skillsSize > 40.0f) {
			p1skillsSize -= 35;
			p2skillsSize -= 35;
		} else if(p1skillsSize > 30.0f) {
			p1skillsSize -= 25;
			p2skillsSize -= 25;
		} else if(p1skillsSize > 20.0f) {
			p1skillsSize -= 15;
			p2skillsSize -= 15;
		} else if(p1skillsSize > 15.0f) {
			p1skillsSize -= 10;
			p2skillsSize -= 10;
		} else if(p1skillsSize > 10.0f) {
			p1skillsSize -= 5;
			p2skillsSize -= 5;
		}
		
		if(!(p2skillsSize >= 0))
			p2skillsSize = 0.1f;
		
		// Player share of each pair: 7 / (7 + 15.7) ≈ 0.31, so the fill bar covers about 31% of
		// its background. This must run before NormalizeElements, which sizes the fill rects from
		// these shares.
		p1skillsStrengthPerc = (p1skillsStrength / (p1skillsStrength + p2skillsStrength));
		p1skillsAgilityPerc = (p1skillsAgility / (p1skillsAgility + p2skillsAgility));
		p1skillsSpeedPerc = (p1skillsSpeed / (p1skillsSpeed + p2skillsSpeed));
		p1skillsSizePerc = (p1skillsSize / (p1skillsSize + p2skillsSize));
		p1skillsTotalPerc = (p1skillsStrengthPerc + p1skillsAgilityPerc + p1skillsSpeedPerc + p1skillsSizePerc) / 4;
		
		NormalizeElements();
		
		ShowMatchupInfo();
		
		// A final round of a non-dummy stage is one where the current round has reached the length
		// of the opponent list. It raises the popup chance below.
		var showNag = (!gameVars.currentStage.isDummy && gameVars.currentStage.currentRound >= gameVars.currentStage.enemyNames.length);
			
		var totalGames = PlayerPrefs.GetInt("totalWins") + PlayerPrefs.GetInt("totalForfeits") + PlayerPrefs.GetInt("totalLosses");
		
		// Integer Random.Range excludes its upper bound, so rand is 0–99. Once 20 games are
		// recorded, the popup chance is 5% normally and 25% on a final round.
		var rand = Random.Range(0, 100);
		
		if(totalGames >= 20) {
			if(rand >= 95 || (showNag && rand >= 75)) {
				// The popup is skipped while JUST_PURCHASED_NAG is set, and also when powerups 2,
				// 3 and 4 are all owned.
				if(PlayerPrefs.GetInt("JUST_PURCHASED_NAG") == 0) {
					if (!Powerups.isOwned(2) || !Powerups.isOwned(3) || !Powerups.isOwned(4)) {
						Instantiate(nagPopupPrefab);
					}
				}
			}
		}
			
		// Loading starts now, but activation waits. The scene switch happens only when StartMatch
		// sets allowSceneActivation after the fade.
		async = Application.LoadLevelAsync("Game");
		async.allowSceneActivation = false; 
	}
	
	public virtual void Update() {
		
	}
	
	/// <summary>
	/// Pixel rects are computed once, from the screen size at the time Start runs.
	/// </summary>
	public virtual void NormalizeElements() {
		areaNorm = Utils.Normalize(area);
		boxNorm = Utils.Normalize (box);
		comparisonBgBoxNorm = Utils.Normalize (comparisonBgBox);
		team1BoxNorm = Utils.Normalize (team1Box);
		team2BoxNorm = Utils.Normalize (team2Box);
		vsBoxNorm = Utils.Normalize (vsBox);
		bgBoxNorm = Utils.Normalize(bgBox);
		roundBoxNorm = Utils.Normalize(roundBox);
		tournamentBoxNorm = Utils.Normalize(tournamentBox);
		qBoxNorm = Utils.Normalize(qBox);
		// These two locals are passed as the height and paddingTop of GetQualityRowRect. Each bar
		// is therefore 35% of a row tall and starts halfway down it, below its label, which fills
		// the top half of the row.
		var qBarWidthPerc = 0.35f;
		var qBarHeightPerc = 0.5f;
		qPowerLabelNorm = GetQualityRowRect(0, 1, 0.5f, 0);
		qPowerBarBgNorm = GetQualityRowRect(0, 1, qBarWidthPerc, qBarHeightPerc);
		// Each fill rect shares its background's position and differs only in width, which is the
		// player's share of the full qBox width.
		qPowerBarFillNorm = GetQualityRowRect (0, p1skillsStrengthPerc, qBarWidthPerc, qBarHeightPerc);
		
		qSpeedLabelNorm = GetQualityRowRect(1, 1, 0.5f, 0);
		qSpeedBarBgNorm = GetQualityRowRect(1, 1, qBarWidthPerc, qBarHeightPerc);
		qSpeedBarFillNorm = GetQualityRowRect (1, p1skillsSpeedPerc, qBarWidthPerc, qBarHeightPerc);
		
		qAgilityLabelNorm = GetQualityRowRect(2, 1, 0.5f, 0);
		qAgilityBarBgNorm = GetQualityRowRect(2, 1, qBarWidthPerc, qBarHeightPerc);
		qAgilityBarFillNorm = GetQualityRowRect (2, p1skillsAgilityPerc, qBarWidthPerc, qBarHeightPerc);
		
		qSizeLabelNorm = GetQualityRowRect(3, 1, 0.5f, 0);
		qSizeBarBgNorm = GetQualityRowRect(3, 1, qBarWidthPerc, qBarHeightPerc);
		qSizeBarFillNorm = GetQualityRowRect (3, p1skillsSizePerc, qBarWidthPerc, qBarHeightPerc);
		
		// The overall row uses a taller label and a thicker bar that starts 75% of the way down
		// the row.
		qOverallLabelNorm = GetQualityRowRect(4, 1, 0.85f, 0);
		qOverallBarBgNorm = GetQualityRowRect(4, 1, 0.5f, .75f);
		qOverallBarFillNorm = GetQualityRowRect (4, p1skillsTotalPerc, 0.5f, .75f);
		
		powerupsBoxNorm = Utils.Normalize(powerupsBox);
		
		// Icons sit side by side, with the n-th icon offset by n − 1 icon widths. Rects for
		// unowned powerups stay at zero size, so OnGUI draws them with no area.
		if(Powerups.isOwned(1))
			powerupsIcon1BoxNorm = new Rect(powerupsBoxNorm.x, powerupsBoxNorm.y + Screen.height * powerupsHeightPercent, Screen.width * powerupsWidthPercent, powerupsBoxNorm.height);

		if(Powerups.isOwned(2))
			powerupsIcon2BoxNorm = new Rect(powerupsBoxNorm.x + Screen.width * powerupsWidthPercent, powerupsBoxNorm.y + Screen.height * powerupsHeightPercent, Screen.width * powerupsWidthPercent, powerupsBoxNorm.height);

		if(Powerups.isOwned(3))
			powerupsIcon3BoxNorm = new Rect(powerupsBoxNorm.x + Screen.width * powerupsWidthPercent * 2, powerupsBoxNorm.y + Screen.height * powerupsHeightPercent, Screen.width * powerupsWidthPercent, powerupsBoxNorm.height);

		if(Powerups.isOwned(4))
			powerupsIcon4BoxNorm = new Rect(powerupsBoxNorm.x + Screen.width * powerupsWidthPercent * 3, powerupsBoxNorm.y + Screen.height * powerupsHeightPercent, Screen.width * powerupsWidthPercent, powerupsBoxNorm.height);
		
		playButtonNorm = Utils.Normalize(playButton);
	}
	
	/// <summary>
	/// Row geometry in pixels: y = qBoxNorm.y + rowHeight × (row + paddingTop), where rowHeight =
	/// Screen.height × qRowHeightPercent × qBox.height. Width and height are fractions of the qBox
	/// width and of rowHeight. With qRowHeightPercent 0.2, qBox.height 0.5 and a 1000-pixel screen,
	/// rowHeight is 100, so row 2 with padding 0.5 starts 250 pixels below the box.
	/// </summary>
	public virtual Rect GetQualityRowRect(int row, float width, float height, float paddingTop) {
		return new Rect(qBoxNorm.x, qBoxNorm.y + Screen.height * (qRowHeightPercent * qBox.height * row + qRowHeightPercent * qBox.height * paddingTop), Screen.width * qBox.width * width, Screen.height * (qRowHeightPercent * qBox.height * height));
	}
	
	public virtual void ShowMatchupInfo() {
		// Font sizes scale with the screen, so text keeps its proportion at any resolution.
		guiSkin.GetStyle("round").fontSize = (int) (0.135f * Screen.width);
		guiSkin.GetStyle("tournament").fontSize = (int) (0.065f * Screen.width);
		guiSkin.GetStyle("teamName").fontSize = (int) (0.075f * Screen.width);
		guiSkin.GetStyle("vs").fontSize = (int) (0.085f * Screen.width);
		guiSkin.GetStyle("qLabel").fontSize = (int) (0.03f * Screen.height);
		guiSkin.GetStyle("qLabelLarge").fontSize = (int) (0.04f * Screen.height);
		
		round = gameVars.currentStage.GetCurrentRoundDisplayName();
		
		// Dummy stages leave tournament empty, which hides most of the panel in OnGUI.
		if(!gameVars.currentStage.isDummy)
			tournament = gameVars.currentStage.name;		
		
		team1 = gameVars.player1Name;
		// currentRound counts from 1, so round 1 shows the first enemy name.
		team2 = (string) gameVars.currentStage.enemyNames[gameVars.currentStage.currentRound - 1];
		
		FlurryAnalytics.Instance().LogEvent ("START_MATCH");
		
		// The ad request is sent only for players who have spent nothing, have not turned ads off
		// and have 3 or more recorded games. Any exception here is ignored, so the screen still
		// opens.
		try {
			var totalGames = PlayerPrefs.GetInt("totalWins") + PlayerPrefs.GetInt("totalForfeits") + PlayerPrefs.GetInt("totalLosses");
			
			if(PlayerPrefs.GetInt("TOTAL_SPENT") == 0 && PlayerPrefs.GetInt("ADS_OFF") != 1 && totalGames >= 3) {
				var adMediation = GameObject.Find("AdMediation");
				if(adMediation != null) {
					adMediation.SendMessage("ReqInt");
				}
			}
		} catch(System.Exception) {
		}
	}
	
	public virtual IEnumerator StartMatch() {
		// Hides the play button at once, so repeated clicks during the fade do nothing.
		startingMatch = true;
		
		GameObject.Find("MenuSounds").SendMessage("Play_song_end");
		
		Destroy(GameObject.FindWithTag("Music"));
		GameObject.Find("SceneFader").SendMessage("FadeToBlack");

		// Gives the fade a quarter second before letting the preloaded Game scene activate.
		yield return new WaitForSeconds(.254f);
		
		async.allowSceneActivation = true;
	}
	
	public virtual void OnGUI() {
		// All rects are relative to areaNorm because of the group. Draw order matters, since later
		// boxes paint over earlier ones.
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNorm);
		
		GUI.Box (bgBoxNorm, string.Empty, "bgBox");
		GUI.Box (comparisonBgBoxNorm, string.Empty, "comparisonBg");
		
		GUI.Box (qBoxNorm, string.Empty, "vs");
		
		// This block runs through the powerup icons, so bars, round and tournament texts and icons
		// are drawn only for non-dummy stages. In each row, the divider and background share one
		// rect, and the fill and label paint over them.
		if(tournament != string.Empty) {
		// row 1
				GUI.Box(qPowerBarBgNorm, new GUIContent(string.Empty, qDividerIcon), "qBarDivider");
				GUI.Box(qPowerBarBgNorm, string.Empty, "qBarBg");
				GUI.Box(qPowerBarFillNorm, string.Empty, "qBarFill");
				GUI.Box(qPowerLabelNorm, "POWER", "qLabel");
			
		GUI.Box(qSpeedBarBgNorm, new GUIContent(string.Empty, qDividerIcon), "qBarDivider");
		GUI.Box(qSpeedBarBgNorm, string.Empty, "qBarBg");
		GUI.Box(qSpeedBarFillNorm, string.Empty, "qBarFill");
		GUI.Box (qSpeedLabelNorm, "SPEED", "qLabel");
		GUI.Box(qAgilityBarBgNorm, new GUIContent(string.Empty, qDividerIcon), "qBarDivider");
		GUI.Box(qAgilityBarBgNorm, string.Empty, "qBarBg");
		GUI.Box(qAgilityBarFillNorm, string.Empty, "qBarFill");
		GUI.Box (qAgilityLabelNorm, "AGILITY", "qLabel");
		GUI.Box(qSizeBarBgNorm, new GUIContent(string.Empty, qDividerIcon), "qBarDivider");
		GUI.Box(qSizeBarBgNorm, string.Empty, "qBarBg");
		GUI.Box(qSizeBarFillNorm, string.Empty, "qBarFill");
		GUI.Box (qSizeLabelNorm, "SIZE", "qLabel");
		GUI.Box(qOverallBarBgNorm, new GUIContent(string.Empty, qDividerIcon), "qBarDivider");
		GUI.Box(qOverallBarBgNorm, string.Empty, "qBarBg");
		GUI.Box(qOverallBarFillNorm, string.Empty, "qBarFill");
		GUI.Box (qOverallLabelNorm, "OVERALL", "qLabelLarge");
			
		GUI.Box(roundBoxNorm, round + string.Empty, "round");
		GUI.Box(tournamentBoxNorm, tournament + string.Empty, "tournament");
		
		GUI.Box(powerupsIcon1BoxNorm, new GUIContent(string.Empty, powerUpIcons[0]), "powerups");
		GUI.Box(powerupsIcon2BoxNorm, new GUIContent(string.Empty, powerUpIcons[1]), "powerups");
		GUI.Box(powerupsIcon3BoxNorm, new GUIContent(string.Empty, powerUpIcons[2]), "powerups");
		GUI.Box(powerupsIcon4BoxNorm, new GUIContent(string.Empty, powerUpIcons[3]), "powerups");
		}
		
		// Team names, VS and the play button are drawn on every stage.
		GUI.Box (team1BoxNorm, team1, "teamName");
		GUI.Box (team2BoxNorm, team2, "teamName");
		
		GUI.Box (vsBoxNorm, "VS", "vs");
		
		// The button has an empty label, so its look comes from the skin's button style. It is no
		// longer drawn once startingMatch is set.
		if(!startingMatch && GUI.Button (playButtonNorm, string.Empty)) {
			GameObject.Find("MenuSounds").SendMessage("Play_select");
			StartCoroutine(StartMatch());
		}
		
		GUI.EndGroup();
	}
}
