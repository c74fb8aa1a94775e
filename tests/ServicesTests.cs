/*
 * Drives the game with the host's command scripts from Preload into Settings, Credits, the team
 * screen, the matchup and the game summary. Each service is checked by the lines the host prints,
 * the screen dump, PlayerPrefs and the service classes' own state. Returning and Finalist build
 * the starting prefs through Play's setup callback, and an optional callback layered on top
 * changes single keys. Restart relaunches with the prefs kept, so several tests check that a
 * setting or purchase survives it. Every test ends with NoErrors, which fails when Engine.errors
 * holds anything.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests {
	// Settings, credits and the services (ads, redeem codes, Google Play, sound, reset, rate, tweet), played
	// from Preload through the menus.
	public class ServicesTests {
		/// <summary>
		/// toTeam passes Preload and Home into the team screen, and toSettings goes on into
		/// Settings; tests replay slices of them by index when the game is already partway along.
		/// </summary>
		static readonly string[] toTeam = { "wait 3", "click play", "wait 2" };
		static readonly string[] toSettings = { "wait 3", "click play", "wait 2", "click SETTINGS", "wait 2" };

		// A player past the tutorial with a returner, whose daily bonus was already paid today.
		static Play Returning(Action<Play> more = null) {
			return new Play(p => {
				PlayerPrefs.SetInt("FIRST_APP_LAUNCH", 1);
				PlayerPrefs.SetInt("STAGE_COMPLETED_0", 1);
				PlayerPrefs.SetString("FREEAGENTS", "1000");
				PlayerPrefs.SetInt("CREDITS", 1000);
				// Only today's two-digit day of the month is stored, so a launch on another day
				// would pay the daily bonus; TheDailyRewardIsPaidOnceADay blanks it to get that
				// payment.
				PlayerPrefs.SetString("LAST_DATE", DateTime.Now.ToString("dd"));
				// The extra setup runs last, so it can override any key set above.
				more?.Invoke(p);
			});
		}

		static void NoErrors() { Assert.Empty(Engine.errors); }

		// Presses the first button drawn by that script and object ("Script@Object"), as "click N" does.
		static string Press(Play p, string owner) {
			int i = 0;
			while (i < GUI.controls.Count && !(GUI.controls[i].kind == "button" && GUI.controls[i].owner == owner)) i++;
			return p.Do("click " + i);
		}

		[Fact]
		public void SoundAndMusicTogglesMuteAndStayOffAfterARestart() {
			using (var p = Returning()) {
				p.Do(toSettings);
				p.Do("click SOUND: ON", "click MUSIC: ON", "wait 0.1");
				Assert.True(AudioListener.pause);
				Assert.Equal(0, AudioListener.volume);
				Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
				Assert.Equal(1, PlayerPrefs.GetInt("SOUND_OFF"));
				// Restart relaunches from Preload with the prefs kept, so the checks below show
				// the stored SOUND_OFF and MUSIC_OFF being applied at launch.
				p.Restart();
				string printed = p.Do(toSettings);
				Assert.Contains("scene: Settings", printed);
				Assert.True(AudioListener.pause);
				Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
				string screen = p.Do("screen");
				Assert.Contains("\"SOUND: OFF\"", screen);
				Assert.Contains("\"MUSIC: OFF\"", screen);
				p.Do("click SOUND: OFF", "click MUSIC: OFF", "wait 0.1");
				Assert.False(AudioListener.pause);
				Assert.Equal(1, AudioListener.volume);
				Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
				Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_OFF"));
				NoErrors();
			}
		}

		[Fact]
		public void TurningReplaysOnShowsTheTipAndHomeOpensTheFeed() {
			using (var p = Returning()) {
				p.Do(toSettings);
				string printed = p.Do("click REPLAYS: OFF", "wait 0.1", "screen");
				Assert.Equal(1, PlayerPrefs.GetInt("REPLAYS_ON"));
				// Turning replays on sets the recorder's limit to five minutes at once, and the
				// same line is printed again at the next launch.
				Assert.Contains("Everyplay: SetMaxRecordingMinutesLength 5", printed);
				Assert.Contains("REPLAYS ARE ON!", printed);
				Assert.Contains("\"REPLAYS: ON\"", printed);
				// The tip needs two presses of its button before it leaves the screen, as the
				// check after them shows.
				Press(p, "PopupGenericTip@PopupTip");
				Press(p, "PopupGenericTip@PopupTip");
				Assert.DoesNotContain("REPLAYS ARE ON", p.Do("wait 0.1", "screen"));
				p.Restart();
				Assert.Contains("Everyplay: SetMaxRecordingMinutesLength 5", p.Do("wait 4"));
				Assert.Contains("Everyplay: ShowWithPath /feed/game", Press(p, "ButtonReplaySignon@ButtonReplaySignon"));
				// Home is already showing, so only toTeam's click and wait are replayed before the
				// Settings clicks that turn replays back off.
				p.Do(toTeam[1], toTeam[2], "click SETTINGS", "wait 2", "click REPLAYS: ON", "wait 0.1");
				Assert.Equal(0, PlayerPrefs.GetInt("REPLAYS_ON"));
				NoErrors();
			}
		}

		[Fact]
		public void GooglePlaySignsInFromHomeAndOutInSettings() {
			using (var p = Returning()) {
				// A returning player with no stored sign-on state is signed in on the first Home
				// visit, and SIGNON_STATUS reads -1 both then and after signing out.
				Assert.Contains("Google Play Games: signed in", p.Do("wait 3"));
				Assert.Equal(-1, PlayerPrefs.GetInt("SIGNON_STATUS"));
				p.Do("click google_play", "wait 0.1");
				Assert.Contains("CONGRATS, YOU ARE ALREADY SIGNED IN!", p.Do("screen"));
				Assert.Contains("Google Play Games: leaderboards: none", p.Do("click LEADERBOARDS"));
				Assert.Contains("Google Play Games: achievements: none", p.Do("click ACHIEVEMENTS"));
				// Home is still showing, so toSettings is replayed without its first wait.
				p.Do(toSettings[1], toSettings[2], toSettings[3], toSettings[4]);
				Assert.Contains("Google Play Games: signed out", p.Do("click SIGN OUT OF ACHIEVEMENTS", "wait 0.1"));
				Assert.Equal(-1, PlayerPrefs.GetInt("SIGNON_STATUS"));
				Assert.Contains("SUCCESSFULLY SIGNED OUT", p.Do("screen"));
				p.Restart();
				// The sign-out holds across the restart: launch no longer signs in, and only the
				// google_play button does.
				Assert.DoesNotContain("signed in", p.Do("wait 3"));
				Assert.Contains("Google Play Games: signed in", p.Do("click google_play"));
				Assert.True(GoogleGPGSAndroid.Instance().IsUserLoggedIn());
				NoErrors();
			}
		}

		// A powerup bought (paid by the test itself) before the prefs were lost.
		static void BoughtPowerup(Play p) {
			// Runs in Play's setup before launch: with paysForTest set, item 5 is bought and paid,
			// and the flag is cleared again before the game starts.
			Unibiller.paysForTest = true;
			Unibiller.Initialise();
			Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[5], "");
			Unibiller.paysForTest = false;
		}

		[Fact]
		public void RestoringPurchasesActivatesTheBoughtPowerupAgain() {
			using (var p = Returning(BoughtPowerup)) {
				// The purchase alone leaves POWERUP_1 at 0; entering Settings restores the one
				// recorded purchase, and that restore sets it.
				Assert.Equal(0, PlayerPrefs.GetInt("POWERUP_1"));
				Assert.Contains("Unibill: restoring 1 purchases", p.Do(toSettings));
				Assert.Equal(1, PlayerPrefs.GetInt("POWERUP_1"));
				// Clearing the flag again checks that the RESTORE PURCHASES button also sets it
				// back, while POWERUP_2 stays untouched.
				PlayerPrefs.SetInt("POWERUP_1", 0);
				p.Do("click RESTORE PURCHASES", "wait 1");
				Assert.Equal(1, PlayerPrefs.GetInt("POWERUP_1"));
				Assert.Equal(0, PlayerPrefs.GetInt("POWERUP_2"));
				NoErrors();
			}
		}

		[Fact]
		public void ResetGameMakesTheNextStartAFirstLaunch() {
			using (var p = Returning(BoughtPowerup)) {
				p.Do(toSettings);
				// Reset removes the launch and free-agent keys and the store's count for item 5,
				// so the restart below runs as a first launch and seeds 2500 credits.
				p.Do("click RESET GAME");
				Assert.False(PlayerPrefs.HasKey("FIRST_APP_LAUNCH"));
				Assert.False(PlayerPrefs.HasKey("FREEAGENTS"));
				Assert.Equal(0, Unibiller.GetPurchaseCount(Unibiller.AllPurchasableItems[5]));
				p.Restart();
				Assert.Contains("Flurry: LogEvent FIRST_APP_LAUNCH", p.Do("wait 3"));
				Assert.Equal(2500, PlayerPrefs.GetInt("CREDITS"));
				NoErrors();
			}
		}

		[Fact]
		public void RatingOpensTheStoreThenThanks() {
			using (var p = Returning()) {
				p.Do(toSettings);
				Assert.Contains("url: market://details?id=com.calvefen.kickreturngame", p.Do("click RATE APP"));
				Assert.Equal(1, PlayerPrefs.GetInt("RATING_IN_PROGRESS"));
				// The doubled backslash matches the escaped newline that the screen dump prints
				// for a multi-line label.
				Assert.Contains("WAITING\\nFOR REVIEW", p.Do("wait 0.1", "screen"));
				p.Do("wait 2");
				Assert.Equal("1", PlayerPrefs.GetString("RATED_V_233"));
				Assert.Equal(0, PlayerPrefs.GetInt("RATING_IN_PROGRESS"));
				Assert.Contains("\"THANK YOU\"", p.Do("screen"));
				NoErrors();
			}
		}

		[Fact]
		public void ARatingLeftInProgressIsFinishedOnTheNextHomeVisit() {
			using (var p = Returning()) {
				p.Do(toSettings);
				// Backgrounding right after the click leaves the rating in progress across the
				// restart, and the next Home visit completes it.
				p.Do("click RATE APP", "background");
				p.Restart();
				p.Do("wait 4");
				Assert.Equal("1", PlayerPrefs.GetString("RATED_V_233"));
				Assert.Contains("\"THANK YOU\"", p.Do("screen"));
				NoErrors();
			}
		}

		[Fact]
		public void ARedeemedCodeAddsItsCashOnce() {
			using (var p = Returning()) {
				p.Do(toSettings);
				// Codes match without regard to case: KR500 is accepted as kr500 and adds 500 to
				// the 1000 credits, giving 1500.
				Assert.Contains("REDEEMED CODE: kr500 for $500!", p.Do("type KR500", "wait 0.1", "screen"));
				Assert.Equal(1500, PlayerPrefs.GetInt("CREDITS"));
				// A second redemption of kr500 is refused, and neither it nor the invalid or
				// expired codes below change the 1500 credits.
				Assert.Contains("YOU HAVE ALREADY REDEEMED CODE: kr500", p.Do("type kr5", "type kr500", "wait 0.1", "screen"));
				Assert.Contains("CODE: zzzzz IS NOT VALID", p.Do("type zzzzz", "wait 0.1", "screen"));
				Assert.Contains("CODE: oldie HAS EXPIRED", p.Do("type oldie", "wait 0.1", "screen"));
				Assert.Equal(1500, PlayerPrefs.GetInt("CREDITS"));
				NoErrors();
			}
		}

		[Fact]
		public void WithoutTheServerACodeCannotBeSubmitted() {
			using (var p = Returning()) {
				p.Do(toSettings);
				// With the redeem server disposed, the submission fails and no cash is added.
				Host.Session.redeemServer.Dispose();
				Assert.Contains("UNABLE TO SUBMIT CODE", p.Do("type KR500", "wait 0.1", "screen"));
				Assert.Equal(1000, PlayerPrefs.GetInt("CREDITS"));
				NoErrors();
			}
		}

		[Fact]
		public void MoreThanTwentyTriesAreRefused() {
			using (var p = Returning()) {
				p.Do(toSettings);
				// Twenty invalid attempts, alternating between two codes, are each answered as not
				// valid; the twenty-first is refused even though it is a valid code, and it pays
				// nothing.
				for (int i = 0; i < 20; i++) p.Do("type " + (i % 2 == 0 ? "aaaaa" : "bbbbb"));
				Assert.Contains("IS NOT VALID", p.Do("wait 0.1", "screen"));
				Assert.Contains("EXCEEDED MAX ATTEMPTS", p.Do("type KR500", "wait 0.1", "screen"));
				Assert.Equal(1000, PlayerPrefs.GetInt("CREDITS"));
				NoErrors();
			}
		}

		[Fact]
		public void CreditsShowTheStaffAndTheHiddenButtonsCountPresses() {
			using (var p = Returning()) {
				p.Do(toSettings);
				string printed = p.Do("click CREDITS", "wait 1", "screen");
				Assert.Contains("scene: Credits", printed);
				Assert.Contains("VERSION 2.33", printed);
				Assert.Contains("MIREVIK SOFTWARE LLC", printed);
				// Four passes press each hidden button four times with no ad output. The fifth
				// suite press opens the mediation test suite, the fifth interstitial press fetches
				// one, and the sixth shows it.
				for (int i = 1; i <= 4; i++) Assert.DoesNotContain("Heyzap", p.Do("click hidden_test_suite", "click hidden_test_interstitial"));
				Assert.Contains("Heyzap: mediation test suite", p.Do("click hidden_test_suite"));
				Assert.Contains("Heyzap: interstitial fetched", p.Do("click hidden_test_interstitial"));
				Assert.Contains("Heyzap: interstitial shown", p.Do("click hidden_test_interstitial"));
				// Presses 1 to 49 leave OPP_TO_10_PT at 0, the fiftieth sets it to 1, and after
				// presses 51 to 60 it reads 0 again.
				for (int i = 1; i < 50; i++) p.Do("click hidden_ten_point");
				Assert.Equal(0, PlayerPrefs.GetInt("OPP_TO_10_PT"));
				Assert.Contains("OPP TO 10", p.Do("click hidden_ten_point"));
				Assert.Equal(1, PlayerPrefs.GetInt("OPP_TO_10_PT"));
				for (int i = 51; i <= 60; i++) p.Do("click hidden_ten_point");
				Assert.Equal(0, PlayerPrefs.GetInt("OPP_TO_10_PT"));
				Assert.Contains("scene: Settings", p.Do("click BACK", "wait 1"));
				NoErrors();
			}
		}

		[Fact]
		public void TheDailyRewardIsPaidOnceADay() {
			// A blank LAST_DATE never equals today's day, so the first team screen pays the 850
			// bonus (1000 + 850 = 1850), and coming back from Settings pays nothing more.
			using (var p = Returning(q => PlayerPrefs.SetString("LAST_DATE", ""))) {
				p.Do(toTeam);
				Assert.Contains("$850 DAILY BONUS COLLECTED!", p.Do("screen"));
				Assert.Equal(1850, PlayerPrefs.GetInt("CREDITS"));
				Assert.Contains("scene: TeamConfig", p.Do("click SETTINGS", "wait 2", "click BACK", "wait 2"));
				Assert.DoesNotContain("DAILY BONUS", p.Do("screen"));
				Assert.Equal(1850, PlayerPrefs.GetInt("CREDITS"));
				NoErrors();
			}
		}

		[Fact]
		public void PushNotificationsRegisterOnTheFirstTeamScreenOnly() {
			using (var p = Returning()) {
				Assert.Contains("OneSignal: Init", p.Do("wait 3"));
				// Registration happens on the first arrival at the team screen; coming back from
				// Settings prints no push line at all.
				Assert.Contains("OneSignal: RegisterForPushNotifications", p.Do("click play", "wait 2"));
				Assert.DoesNotContain("OneSignal", p.Do("click SETTINGS", "wait 2", "click BACK", "wait 2"));
				NoErrors();
			}
		}

		// Ten games played: the video prize is set at launch and an ad fetched.
		static Play TenGames() { return Returning(p => PlayerPrefs.SetInt("totalWins", 10)); }

		[Fact]
		public void AWatchedVideoPaysThePrize() {
			using (var p = TenGames()) {
				p.Do(toTeam);
				int prize = PlayerPrefs.GetInt("vunglePrize");
				// The prize rolled at launch lies from 350 to 549 and shows on the cash button.
				// Watching pays it once and zeroes vunglePrize, and the next launch rolls a new
				// one.
				Assert.InRange(prize, 350, 549);
				Assert.Contains("\"$" + prize + "\" style=buttonGetCash", p.Do("screen"));
				Press(p, "ButtonVideoAd@ButtonVideoAd");
				Assert.Equal(1000 + prize, PlayerPrefs.GetInt("CREDITS"));
				Assert.Equal(0, PlayerPrefs.GetInt("vunglePrize"));
				string screen = p.Do("wait 0.1", "screen");
				Assert.Contains("REWARD RECIEVED!", screen);
				Assert.Contains("NICE JOB!", screen);
				p.Restart();
				p.Do("wait 3");
				Assert.InRange(PlayerPrefs.GetInt("vunglePrize"), 350, 549);
				NoErrors();
			}
		}

		[Fact]
		public void AnUnfinishedVideoPaysNothing() {
			using (var p = TenGames()) {
				p.Do(toTeam);
				// Makes the next incentivized ad end unfinished, so the press pays nothing and
				// reports the video as not completed.
				Heyzap.HZIncentivizedAd.completeNextShow = false;
				Press(p, "ButtonVideoAd@ButtonVideoAd");
				Assert.Equal(1000, PlayerPrefs.GetInt("CREDITS"));
				Assert.Contains("VIDEO NOT COMPLETED", p.Do("wait 0.1", "screen"));
				NoErrors();
			}
		}

		[Theory]
		[InlineData(0, true)]
		[InlineData(1, false)]
		public void TheMatchupRequestsAnInterstitialFromNonPayersAfterThreeGames(int spent, bool requested) {
			// Three losses mean three games played; with TOTAL_SPENT 0 an interstitial is fetched
			// at the matchup, while a player who spent 1 gets none.
			using (var p = Returning(q => { PlayerPrefs.SetInt("totalLosses", 3); PlayerPrefs.SetInt("TOTAL_SPENT", spent); })) {
				string printed = p.Do(toTeam[0], toTeam[1], toTeam[2], "click play", "wait 2", "click ROOKIE", "wait 2");
				Assert.Contains("scene: Matchup", printed);
				Assert.Equal(requested, printed.Contains("Heyzap: interstitial fetched"));
				Assert.Equal(requested, Heyzap.HZInterstitialAd.IsAvailable());
				NoErrors();
			}
		}

		// The VETERAN championship resumed at 0:01 with a 21-13 lead, by a player who rated the app.
		static Play Finalist(Action<Play> more = null) {
			return Returning(p => {
				PlayerPrefs.SetInt("IS_MIGRATED_TO_GAME_ANALYTICS", 1);
				// FREEAGENTS "1000100000" owns ids 0 and 4, STAGE_COMPLETED_1 opens VETERAN, and
				// round 3 of tournament 2 is its championship round.
				PlayerPrefs.SetString("FREEAGENTS", "1000100000");
				PlayerPrefs.SetInt("STAGE_COMPLETED_1", 1);
				PlayerPrefs.SetInt("STAGE_CURRENT_ROUND_2", 3);
				PlayerPrefs.SetInt("PERSISTED_TOURNAMENT", 2);
				PlayerPrefs.SetInt("PERSISTED_PLAYER_POINTS", 21);
				PlayerPrefs.SetInt("PERSISTED_ENEMY_POINTS", 13);
				PlayerPrefs.SetInt("PERSISTED_CLOCK", 1);
				PlayerPrefs.SetString("RATED_V_233", "1");
				more?.Invoke(p);
			});
		}

		// From Preload through the menus into the match; the returner is tackled and the clock runs out.
		static string ToSummary(Play p) {
			string printed = p.Do(toTeam[0], toTeam[1], toTeam[2], "click play", "wait 2", "click VETERAN: RESUME", "wait 2");
			// The match's rolls are seeded with 1 only after the menus, so the same play unfolds
			// on every run.
			UnityEngine.Random.source = new System.Random(1);
			printed += Press(p, "DisplayMatchup@DisplayMatchup");
			// Waits in one-second steps, at most sixty, until GameSummary is loaded, then waits
			// one more second before dumping the screen.
			for (int i = 0; i < 60 && Engine.loadedLevelName != "GameSummary"; i++) printed += p.Do("wait 1");
			return printed + p.Do("wait 1", "screen");
		}

		[Fact]
		public void AWonChampionshipCanBeTweeted() {
			using (var p = Finalist()) {
				Assert.Contains("YOU WON THE TOURNAMENT!", ToSummary(p));
				string tweet = "YOUR TEAM: 21 JACKALS: 13 [VETERAN - CHAMPIONSHIP] #kickreturn";
				// The expected text is escaped with Uri.EscapeDataString, so the spaces, brackets
				// and # must match the game's own escaping.
				Assert.Contains("url: https://twitter.com/intent/tweet?source=webclient&text=" + Uri.EscapeDataString(tweet), p.Do("click TWEET"));
				NoErrors();
			}
		}

		[Fact]
		public void NoTweetBeforeTheAppWasRated() {
			// With RATED_V_233 blank, the summary offers RATE APP in place of the tweet button.
			using (var p = Finalist(q => PlayerPrefs.SetString("RATED_V_233", ""))) {
				string summary = ToSummary(p);
				Assert.Contains("YOU WON THE TOURNAMENT!", summary);
				Assert.DoesNotContain("TWEET", summary);
				Assert.Contains("\"RATE APP\"", summary);
				NoErrors();
			}
		}

		[Fact]
		public void TheSummarysScoresAndAchievementsReachGooglePlay() {
			using (var p = Finalist()) {
				// The 21 points go to the VETERAN leaderboard and to the incremental achievement's
				// steps, and after a restart both are still listed.
				Assert.Contains("Google Play Games: SubmitScore GOOGLE_LEADERBOARD_ID_VETERAN 21", ToSummary(p));
				var play = GoogleGPGSAndroid.Instance();
				Assert.Equal(21, play.Scores["GOOGLE_LEADERBOARD_ID_VETERAN"]);
				Assert.Contains("GOOGLE_ACHIEVEMENT_ID_VETERAN", play.UnlockedAchievements);
				Assert.Equal(21, play.AchievementSteps["YOUR_ACHIEVEMENT_ID_INCREMENTAL_3"]);
				p.Restart();
				p.Do("wait 3");
				Assert.Contains("leaderboards: GOOGLE_LEADERBOARD_ID_VETERAN=21", p.Do("click LEADERBOARDS"));
				Assert.Contains("GOOGLE_ACHIEVEMENT_ID_VETERAN unlocked", p.Do("click ACHIEVEMENTS"));
				NoErrors();
			}
		}

		[Fact]
		public void AVideoWatchedOnTheSummaryPaysItsPrize() {
			using (var p = Finalist(q => PlayerPrefs.SetInt("totalWins", 10))) {
				ToSummary(p);
				int prize = PlayerPrefs.GetInt("vunglePrize"), credits = PlayerPrefs.GetInt("CREDITS");
				// The summary's prize is only checked to be at least 50, and watching adds exactly
				// that amount to the credits held before.
				Assert.True(prize >= 50);
				Press(p, "ButtonVideoAd@ButtonVideoAd");
				Assert.Equal(credits + prize, PlayerPrefs.GetInt("CREDITS"));
				Assert.Contains("REWARD RECIEVED!", p.Do("wait 0.1", "screen"));
				NoErrors();
			}
		}

		[Theory]
		[InlineData(9, true)]
		[InlineData(10, false)]
		public void AnInterstitialShowsOnTheTeamScreenAfterTheSummaryOnScheduledCounts(int wonBefore, bool shown) {
			using (var p = Finalist(q => PlayerPrefs.SetInt("totalWins", wonBefore))) {
				Assert.Contains("Heyzap: interstitial fetched", ToSummary(p));
				string team = p.Do("click CLAIM", "wait 1", "click CLAIM", "wait 2");
				Assert.Contains("scene: TeamConfig", team);
				Assert.Equal(shown, team.Contains("Heyzap: interstitial shown"));
				Assert.Equal(0, PlayerPrefs.GetInt("COMING_FROM_GAME_SUMMARY"));
				NoErrors();
			}
		}
}
}
