/*
 * Builds the Home, TeamConfig, StageSelect and Matchup scenes, each made of GUI script objects
 * whose area rect is set here and whose inner box is usually the full Box(). Buttons store the
 * name of the scene they open, and RegisterAll turns each Build method name into a scene name, so
 * these strings must match those names. The credit displays and cash button look up
 * PopupBuyCashBox by name while the scene is built, so they get null if LoadingApp has not created
 * that object.
 */
using UnityEngine;

namespace Host {
	// The menu scenes from Home to Matchup.
	static partial class Scenes {
		/// <summary>
		/// A blank texture that carries only its name.
		/// </summary>
		static Texture Icon(string name) { return new Texture { name = name }; }

		/// <summary>
		/// The whole of a control's area, used as the inner box of most controls.
		/// </summary>
		static Rect Box() { return R(0.5f, 0.5f, 1, 1); }

		static void BuildHome() {
			Add<Home>(Obj("Home"));
			Add<ButtonPlay>(Obj("ButtonPlay"), b => { b.scene = "TeamConfig"; b.icon = Icon("play"); b.area = R(0.5f, 0.5f, 0.6f, 0.15f); b.box = Box(); });
			Add<ButtonGPSignon>(Obj("ButtonGPSignon"), b => { b.onHomeScreen = true; b.icon = Icon("google_play"); b.area = R(0.2f, 0.75f, 0.3f, 0.08f); b.box = Box(); });
			Add<ButtonGPLeaderboards>(Obj("ButtonGPLeaderboards"), b => { b.txt = "LEADERBOARDS"; b.area = R(0.5f, 0.75f, 0.3f, 0.08f); b.box = Box(); });
			Add<ButtonGPAchievements>(Obj("ButtonGPAchievements"), b => { b.txt = "ACHIEVEMENTS"; b.area = R(0.8f, 0.75f, 0.3f, 0.08f); b.box = Box(); });
			Add<ButtonRateApp>(Obj("ButtonRateApp"), b => { b.isHomeScreen = true; b.area = R(0.5f, 0.85f, 0.4f, 0.08f); b.box = Box(); });
			Add<ButtonReplaySignon>(Obj("ButtonReplaySignon"), b => { b.area = R(0.85f, 0.06f, 0.15f, 0.08f); b.box = Box(); });
			// No target scene; isQuit and the QUIT text are applied after Back's defaults, so they
			// replace the BACK text.
			Back(null, b => { b.isQuit = true; b.txt = "QUIT"; });
		}

		static void BuildTeamConfig() {
			Add<TeamConfig>(Obj("TeamConfig"));
			SceneGameVars();
			Title("YOUR TEAM");
			Add<TextBoxTeamName>(Obj("TextBoxTeamName"), t => { t.label = "TEAM NAME"; t.area = R(0.5f, 0.16f, 0.9f, 0.08f); t.box = Box(); });
			Add<ButtonPlay>(Obj("ButtonPlay"), b => { b.scene = "StageSelect"; b.icon = Icon("play"); b.area = R(0.5f, 0.88f, 0.5f, 0.1f); b.box = Box(); b.msgBox = R(0.5f, 0.5f, 0.9f, 0.4f); b.msgTxtBox = R(0.5f, 0.5f, 0.8f, 0.3f); b.arrowHintBox = R(0.5f, 0.3f, 0.1f, 0.1f); });
			// Each row gives a label, a target scene and an alert suffix; only POWERUPS has one.
			string[,] links = { { "JERSEYS", "Uniforms", "" }, { "FIELDS", "Fields", "" }, { "POWERUPS", "Powerups", " NEW!" }, { "BLOCKERS", "UpgradeBlockers", "" }, { "SETTINGS", "Settings", "" } };
			for (int i = 0; i < links.GetLength(0); i++) {
				int row = i;
				Add<ButtonGeneric>(Obj("ButtonGeneric"), b => {
					b.txt = links[row, 0];
					b.scene = links[row, 1];
					b.alertTxt = links[row, 2];
					// For example, "Uniforms" gives BUTTON_UNIFORMS.
					b.buttonId = "BUTTON_" + links[row, 1].ToUpperInvariant();
					b.isTeamScreen = true;
					// Row 0 sits at y 0.3 and each following row 0.08 lower, so row 4, SETTINGS,
					// sits at 0.62.
					b.area = R(0.5f, 0.3f + 0.08f * row, 0.6f, 0.07f);
					b.box = Box();
				});
			}
			Add<ButtonFreeAgency>(Obj("ButtonFreeAgency"), b => { b.txt = "FREE AGENCY"; b.scene = "UpgradeReturner"; b.area = R(0.5f, 0.7f, 0.6f, 0.07f); b.box = Box(); });
			// Found once and shared by the credit display and the GET CASH button; null if
			// LoadingApp's object does not exist.
			var cashBox = GameObject.Find("PopupBuyCashBox");
			Add<CreditDisplay>(Obj("CreditDisplay"), c => { c.popupBuyCashBox = cashBox; c.area = R(0.8f, 0.06f, 0.3f, 0.06f); c.creditsBox = Box(); });
			Add<ButtonGetCash>(Obj("ButtonGetCash"), b => { b.txt = "GET CASH"; b.popupBuyCashBox = cashBox; b.area = R(0.2f, 0.06f, 0.3f, 0.06f); b.box = Box(); });
			Add<BoxBackgroundUpgradeReturner>(Obj("BoxBackgroundUpgradeReturner"), b => { b.text = "RETURNER"; b.area = R(0.5f, 0.62f, 0.6f, 0.06f); b.box = Box(); });
			// Inside it the current returner, and below it the current blocking crew, as on the upgrade screens.
			var bar = SkillBar();
			// Both panels share the one bar object.
			FreeAgentsPanel("CurrentReturner", false, true, R(0.5f, 0.62f, 0.6f, 0.06f), bar);
			FreeAgentsPanel("CurrentBlockers", false, false, R(0.5f, 0.76f, 0.6f, 0.06f), bar);
			Add<ButtonVideoAd>(Obj("ButtonVideoAd"), b => b.box = R(0.15f, 0.8f, 0.25f, 0.08f));
			Add<SaleIcon>(Obj("SaleIcon"), s => { s.area = R(0.85f, 0.7f, 0.1f, 0.05f); s.box = Box(); });
			Add<BoxDoubledPrizeMsg>(Obj("BoxDoubledPrizeMsg"), b => { b.area = R(0.5f, 0.8f, 0.6f, 0.06f); b.box = Box(); });
			Add<Hints>(Obj("Hints"), h => { h.hintBox = R(0.5f, 0.95f, 0.9f, 0.06f); h.generateNewHint = true; });
			Add<DailyReward>(Obj("DailyReward"), d => { d.area = R(0.5f, 0.5f, 0.8f, 0.3f); d.box = Box(); });
		}

		static void BuildStageSelect() {
			SceneGameVars();
			Title("TOURNAMENTS");
			var stages = Add<DisplayScrollableStages>(Obj("DisplayScrollableStages"), d => {
				// The row width is read from Screen.width when the scene is built; the height is
				// fixed at 28.
				d.rowSize = new Vector2(Screen.width, 28);
				d.windowMargin = new Vector2(0, 0.1f);
				d.listMargin = new Vector2(0, 0);
				d.box = Box();
			});
			// TotalStars is given the stage list built just above.
			Add<TotalStars>(Obj("TotalStars"), t => { t.displayScrollableStages = stages; t.area = R(0.8f, 0.06f, 0.3f, 0.06f); t.box = Box(); });
			Add<CreditDisplay>(Obj("CreditDisplay"), c => { c.popupBuyCashBox = GameObject.Find("PopupBuyCashBox"); c.area = R(0.2f, 0.06f, 0.3f, 0.06f); c.creditsBox = Box(); });
			Add<BoxDoubledPrizeMsg>(Obj("BoxDoubledPrizeMsg"), b => { b.area = R(0.5f, 0.9f, 0.6f, 0.06f); b.box = Box(); });
			Back("TeamConfig");
		}

		static void BuildMatchup() {
			// A template that DisplayMatchup receives as its nag popup prefab.
			var nag = Template("NagPopup");
			Add<NagPopup>(nag, n => {
				// The nag popup and the matchup display each get their own four-texture array.
				n.powerupIcons = Blank<Texture>("powerup1", "powerup2", "powerup3", "powerup4");
				n.area = Box();
				n.box = R(0.5f, 0.5f, 0.9f, 0.6f);
				n.scene = "Powerups";
			});
			Add<DisplayMatchup>(Obj("DisplayMatchup"), d => {
				d.powerUpIcons = Blank<Texture>("powerup1", "powerup2", "powerup3", "powerup4");
				d.nagPopupPrefab = nag;
				d.area = Box();
				d.box = Box();
				d.playButton = R(0.5f, 0.85f, 0.5f, 0.1f);
				d.qRowHeightPercent = 0.05f;
				d.powerupsWidthPercent = 0.2f;
				d.powerupsHeightPercent = 0.1f;
			});
			Add<Hints>(Obj("Hints"), h => { h.hintBox = R(0.5f, 0.95f, 0.9f, 0.06f); h.generateNewHint = true; });
			// The setter runs after Back's own defaults, so dontUseAsync is added on top of them.
			Back("StageSelect", b => b.dontUseAsync = true);
		}
	}
}
