/*
 * Starts the game from Preload, with empty prefs or with Play.Veteran's setup, and walks Home, the
 * team screen, stage select and the matchup through the host's commands. Each step is checked by
 * printed lines, GUI.controls, live objects and PlayerPrefs. ToTeam and ToMatchup hold the shared
 * menu paths, and Highest fixes Random.Range at its top value where a roll decides what appears.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	// The start issue's jobs, from Preload through the menus with the host's commands.
	public class StartTests {
		/// <summary>
		/// Waits out Preload and the Home load, then takes Home's play button to whatever screen
		/// comes next.
		/// </summary>
		static string ToTeam(Play p) { return p.Do("wait 3", "click play", "wait 1"); }

		[Fact]
		public void FirstLaunchRollsTheGroupsOnceAndALaterLaunchRestoresTheSettings() {
			using (var p = new Play()) {
				// A fresh launch passes LoadingApp on its way to Home and writes the first-launch
				// flag, the ad and star-request keys, the analytics migration flag and a last-play
				// time.
				string first = p.Do("wait 3");
				Assert.Contains("scene: LoadingApp", first);
				Assert.EndsWith("Home", Engine.loadedLevelName);
				Assert.Contains("OneSignal: Init", first);
				Assert.Contains("CLOUD FOR KEY: FREEAGENTS_cloud", first);
				Assert.Equal(1, PlayerPrefs.GetInt("FIRST_APP_LAUNCH"));
				Assert.True(PlayerPrefs.HasKey("ADS_OFF") && PlayerPrefs.HasKey("STAR_REQ_OFF"));
				Assert.Equal(1, PlayerPrefs.GetInt("IS_MIGRATED_TO_GAME_ANALYTICS"));
				Assert.NotEqual("", PlayerPrefs.GetString("TIME_OF_LAST_PLAY"));

				PlayerPrefs.SetInt("SOUND_OFF", 1);
				PlayerPrefs.SetString("TEAM_NAME", "BEARS");
				PlayerPrefs.SetInt("CURRENT_UNI", 3);
				PlayerPrefs.SetInt("CURRENT_ENDZONE", 2);
				PlayerPrefs.SetInt("CURRENT_STAGE_NUM", 4);
				// TIME_OF_LAST_PLAY is stored as a DateTime.ToBinary string; setting it 31 days
				// back makes the next launch set RECORD_NEXT_ACTION to 1.
				PlayerPrefs.SetString("TIME_OF_LAST_PLAY", DateTime.Now.AddDays(-31).ToBinary().ToString());
				p.Restart();
				string later = p.Do("wait 3");
				// The ad events are logged only at the first launch, and the later launch restores
				// sound, team name, uniform, endzone and stage into GameVars.
				Assert.DoesNotContain("LogEvent ADS_O", later);
				Assert.True(AudioListener.pause);
				Assert.Equal(1, PlayerPrefs.GetInt("RECORD_NEXT_ACTION"));
				var gv = GameObject.Find("GameVars").GetComponent<GameVars>();
				Assert.Equal("BEARS", gv.player1Name);
				Assert.Equal(3, gv.currentUniform);
				Assert.Equal(2, gv.currentEndzone);
				Assert.Equal(4, gv.currentStage.num);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void HomePromptsSignInOnceAndSendsANewPlayerIntoTheTutorial() {
			using (var p = new Play()) {
				// A new player is signed in on the first Home visit, and play goes straight into
				// the Game scene; with Play.Veteran's setup there is no sign-in, and play opens
				// TeamConfig.
				Assert.Contains("signed in", p.Do("wait 3"));
				Assert.Equal(-1, PlayerPrefs.GetInt("SIGNON_STATUS"));
				Assert.Contains("scene: Game", p.Do("click play", "wait 1"));
			}
			using (var p = new Play(Play.Veteran)) {
				Assert.DoesNotContain("signed in", p.Do("wait 3"));
				Assert.Contains("scene: TeamConfig", ToTeam(p));
			}
		}

		[Fact]
		public void TheHiddenQuitButtonShowsOnTheBackKeyAndQuits() {
			using (var p = new Play(Play.Veteran)) {
				p.Do("wait 3");
				// QUIT is not drawn until the back key is pressed on Home.
				Assert.Contains("no such button", p.Do("click QUIT"));
				Assert.Contains("quit:", p.Do("key escape", "click QUIT"));
			}
		}

		[Fact]
		public void TheTeamNameIsUpperCasedCutAndKept() {
			using (var p = new Play(Play.Veteran)) {
				ToTeam(p);
				p.Do("type Mighty ducklings", "wait 0.1");
				// Typed names are upper-cased and cut to ten characters, so "Mighty ducklings"
				// becomes "MIGHTY DUC", which the title shows again after a restart.
				Assert.Equal("MIGHTY DUC", PlayerPrefs.GetString("TEAM_NAME"));
				p.Restart();
				ToTeam(p);
				Assert.Contains(GUI.controls, c => c.kind == "box" && c.text == "MIGHTY DUC" && c.owner.StartsWith("LabelScreenTitle"));
			}
		}

		[Fact]
		public void TheTeamScreenShowsCashTipsBadgesAndRemembersAnAlertOnceClicked() {
			using (var p = new Play(Play.Veteran)) {
				ToTeam(p);
				p.Do("wait 2");
				var shown = GUI.controls;
				Assert.Contains(shown, c => c.owner == "DisplayFreeAgents@CurrentReturner" && c.text == "BILL\nTYMONS");
				Assert.Contains(shown, c => c.owner == "DisplayFreeAgents@CurrentBlockers" && c.text == "BEASTY\nBLOCKERS");
				// "n0" groups thousands with the current culture's separator, the same format the
				// credit display is expected to draw.
				Assert.Contains(shown, c => c.owner.StartsWith("CreditDisplay") && c.text == "$" + PlayerPrefs.GetInt("CREDITS").ToString("n0"));
				Assert.Contains(shown, c => c.style == "hint" && c.text.StartsWith("TIP:"));
				// The invariant culture gives fixed English day names: Thursday and Saturday show
				// the sale icon, and Sunday shows the doubled-prize box.
				string day = DateTime.Now.ToString("ddd", CultureInfo.InvariantCulture);
				Assert.Equal(day == "Thu" || day == "Sat", shown.Any(c => c.owner.StartsWith("SaleIcon")));
				Assert.Equal(day == "Sun", shown.Any(c => c.owner.StartsWith("BoxDoubledPrizeMsg")));
				Assert.Contains("scene: Powerups", p.Do("click POWERUPS NEW!", "wait 1"));
				// Opening Powerups through the NEW! label stores BUTTON_POWERUPS as "1", and after
				// the back key the label reads plain POWERUPS.
				Assert.Equal("1", PlayerPrefs.GetString("BUTTON_POWERUPS"));
				p.Do("key escape", "wait 1");
				Assert.Contains(GUI.controls, c => c.text == "POWERUPS");
			}
		}

		[Fact]
		public void StageSelectRefusesLockedAndUnfinishedTournamentsAndOpensARookieMatchup() {
			using (var p = new Play(Play.Veteran)) {
				ToTeam(p);
				Assert.Contains("scene: StageSelect", p.Do("click play", "wait 1"));
				// A locked VETERAN changes no scene, so no "scene:" line is printed.
				Assert.DoesNotContain("scene:", p.Do("click VETERAN", "wait 1"));
				Assert.Contains("scene: Matchup", p.Do("click ROOKIE", "wait 2"));
				Assert.Equal(1, PlayerPrefs.GetInt("CURRENT_STAGE_NUM"));
				Assert.Contains(GUI.controls, c => c.text == "ROOKIE" && c.style == "tournament");
				Assert.Contains("scene: StageSelect", p.Do("click BACK", "wait 1"));
				Assert.Empty(Engine.errors);
			}
			// Here tournament 2 is persisted unfinished: ROOKIE is refused, and only VETERAN:
			// RESUME opens a matchup.
			using (var p = new Play(pp => { Play.Veteran(pp); PlayerPrefs.SetInt("STAGE_COMPLETED_1", 1); PlayerPrefs.SetInt("PERSISTED_TOURNAMENT", 2); })) {
				ToTeam(p);
				p.Do("click play", "wait 1");
				Assert.DoesNotContain("scene:", p.Do("click ROOKIE", "wait 1"));
				Assert.Contains("scene: Matchup", p.Do("click VETERAN: RESUME", "wait 2"));
			}
		}

		// Random.Range answers its highest value.
		sealed class Highest : System.Random {
			/// <summary>
			/// maxValue is exclusive in Random.Next, so maxValue - 1 is the largest value the range
			/// allows.
			/// </summary>
			public override int Next(int minValue, int maxValue) { return maxValue - 1; }
			public override double NextDouble() { return 1; }
		}

		static string ToMatchup(Play p) {
			ToTeam(p);
			return p.Do("click play", "wait 1", "click ROOKIE", "wait 2");
		}

		[Theory]
		[InlineData(20, 0, true)]
		[InlineData(19, 0, false)]
		[InlineData(20, 1, false)]
		public void TheMatchupNagsAfterTwentyGamesUnlessJustPurchased(int wins, int justPurchased, bool nag) {
			using (var p = new Play(pp => { Play.Veteran(pp); PlayerPrefs.SetInt("totalWins", wins); PlayerPrefs.SetInt("JUST_PURCHASED_NAG", justPurchased); })) {
				// With every roll at its top value, the nag appears at 20 wins with
				// JUST_PURCHASED_NAG at 0; 19 wins or the flag at 1 keep it away.
				UnityEngine.Random.source = new Highest();
				ToMatchup(p);
				Assert.Equal(nag, Engine.liveObjects.Any(o => o.name == "NagPopup(Clone)"));
			}
		}

		[Fact]
		public void TheMatchupPlayButtonLoadsTheGame() {
			using (var p = new Play(Play.Veteran)) {
				ToMatchup(p);
				// Finds the index of the matchup script's first button, the control that starts
				// the game.
				int play = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("DisplayMatchup"));
				Assert.Contains("scene: Game", p.Do("click " + play, "wait 2"));
			}
		}

		[Fact]
		public void BackAndTheAndroidBackKeyLeaveEachMenu() {
			using (var p = new Play(Play.Veteran)) {
				ToMatchup(p);
				Assert.Contains("scene: StageSelect", p.Do("key escape", "wait 1"));
				Assert.Contains("scene: TeamConfig", p.Do("key escape", "wait 1"));
				// The back key on the team screen brings a paused timeScale of 0 back to 1.
				Time.timeScale = 0;
				p.Do("key escape");
				Assert.Equal(1, Time.timeScale);
			}
		}

		[Fact]
		public void KeptObjectsAreNotDoubledAcrossScenes() {
			using (var p = new Play(Play.Veteran)) {
				ToTeam(p);
				p.Do("click play", "wait 1", "key escape", "wait 1", "click play", "wait 1");
				// Leaving and re-entering stage select must not leave a second copy of any object
				// carried between scenes.
				foreach (var tag in new[] { "GameVars", "MenuSounds", "SceneFader", "AdMediation", "PopupAd", "Replay" })
					Assert.Single(GameObject.FindGameObjectsWithTag(tag));
				Assert.Single(Engine.liveObjects, o => o.name == "PopupBuyCashBox");
			}
		}
	}
}
