/*
 * xUnit tests that drive the game through Play's host commands ("wait", "click", "drag", "screen",
 * "background") and check the outcome in GUI.controls, scene objects, PlayerPrefs and the printed
 * output. Each test seeds PlayerPrefs through Play's callback (Veteran, Persisted or inline keys)
 * and reaches a kickoff with ToGame. From there it either plays with drags or forces a result by
 * starting GameController coroutines directly. UnityEngine.Random.source and GUI.controls are
 * static and shared, which is why tests run one at a time and reseed the dice for repeatable
 * kickoffs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests {
	// The Game, WinnerLoser and GameSummary jobs, from Preload through the menus with the host's commands.
	public class GameTests : IDisposable {
		// The seeded dice go with the test.
		public void Dispose() { UnityEngine.Random.source = new System.Random(); }

		// From Preload to the kickoff of the tournament's next round; the kickoffs' dice are seeded.
		static string ToGame(Play p, string tournament = "ROOKIE", int seed = 1) {
			// From a cold start this waits through Preload, passes two menus and picks the
			// tournament by its button label, then lets the Matchup scene settle for two seconds.
			p.Do("wait 3", "click play", "wait 1", "click play", "wait 1", "click " + tournament, "wait 2");
			UnityEngine.Random.source = new System.Random(seed);
			// The Matchup's play button is clicked by its index in GUI.controls, not by a label.
			// The returned text covers only this click and wait, so callers can look for "scene:
			// Game" in it.
			int play = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("DisplayMatchup"));
			return p.Do("click " + play, "wait 1");
		}

		/// <summary>
		/// Every lookup goes through GameObject.Find at the moment of access, so these properties
		/// read whatever clone the scene holds then, even after a new kickoff has replaced it.
		/// </summary>
		static GameObject Find(string name) { return GameObject.Find(name); }
		static PlayerAvatar Returner { get { return Find("PlayerAvatar(Clone)").GetComponent<PlayerAvatar>(); } }
		static ScoreBoard Board { get { return Find("ScoreBoard").GetComponent<ScoreBoard>(); } }
		static GameVars Vars { get { return Find("GameVars").GetComponent<GameVars>(); } }

		// A drag from (x1, z1) to (x2, z2) on the field.
		static string Drag(Play p, float x1, float z1, float x2, float z2) {
			// Invariant formatting keeps the decimal point a dot whatever the machine's culture,
			// so 1.5f reaches the host as "1.5" and not "1,5".
			return p.Do(FormattableString.Invariant($"drag {x1} {z1} {x2} {z2}"));
		}

		// Runs frames until the kick is in the air.
		static void UntilKicked(Play p) {
			// The ball stays kinematic on the tee until it is kicked. The loop polls in 0.02 s
			// steps for at most 200 steps, that is 4 s of game time. If the ball is never kicked
			// it returns quietly, and the caller's later checks fail instead.
			for (int i = 0; i < 200 && Find("Ball(Clone)").GetComponent<Rigidbody>().isKinematic; i++) p.Do("wait 0.02");
		}

		// Waits for the kick to come down, then drags from where the ball is (or was caught) up to z.
		static string RunFromTheBall(Play p, float z) {
			UntilKicked(p);
			// This gives the kick 1.2 s of flight before the ball's position is taken as the start
			// of the route.
			p.Do("wait 1.2");
			var ball = Find("Ball(Clone)").transform.position;
			return Drag(p, ball.x, ball.z, ball.x, z);
		}

		// Runs until the play's result message shows (at most 30 s) and returns what was printed.
		static string UntilResult(Play p) {
			string printed = "";
			// The output of every 0.1 s step is kept, so a caller can search everything printed
			// during the play, not only the last step.
			for (int i = 0; i < 300 && !GUI.controls.Any(c => c.owner.StartsWith("ResultMessage")); i++) printed += p.Do("wait 0.1");
			return printed;
		}

		static bool Shows(string text) { return GUI.controls.Any(c => c.text == text); }

		/// <summary>
		/// This reads a private float field of the returner by reflection. A wrong name makes
		/// GetField return null and the read throw, and a field that is not a float fails the cast.
		/// </summary>
		static float Skill(string name) { return (float)typeof(PlayerAvatar).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Returner); }

		// The returning player owns BILL TYMONS (strength 3, agility 1, speed 1), the starter RIB VEST
		// (strength 3), HYPER VISOR (speed 1) and SIZE BARS (blockers' size 4), a bought HARDWARE KIT
		// (strength 1) and jersey 3; BEASTY BLOCKERS have size 2. The team screen hands them to the Game.
		[Theory]
		[InlineData(1, "TOUCHDOWN!", 80)]
		[InlineData(2, "FIELD GOAL RANGE!", 50)]
		public void AKickIsCaughtAndRunBackUntilATouchdownOrATackle(int seed, string result, int distance) {
			// EQUIPMENT "1111" gives the four items named above, and UNI_AVAIL_3 with CURRENT_UNI
			// 3 makes jersey 3 owned and worn.
			using (var p = new Play(pp => { Play.Veteran(pp); PlayerPrefs.SetString("EQUIPMENT", "1111"); PlayerPrefs.SetInt("UNI_AVAIL_3", 1); PlayerPrefs.SetInt("CURRENT_UNI", 3); })) {
				Assert.Contains("scene: Game", ToGame(p, seed: seed));
				// Player and equipment add up: strength 3 + 3 + 1 = 7, agility stays 1, and speed
				// is 1 + 1 = 2.
				Assert.Equal(new[] { 7f, 1f, 2f }, new[] { Skill("skillsStrength"), Skill("skillsAgility"), Skill("skillsSpeed") });
				Assert.Equal("uniform3", Returner.transform.Find("PlayerModel").Find("Cube").GetComponent<SkinnedMeshRenderer>().material.name);
				// The expected blocker width is 0.85 + 0.4·6/180 ≈ 0.8633, compared to four
				// decimal places.
				Assert.Equal(0.85f + 0.4f * 6 / 180, Find("Blocker(Clone)").transform.localScale.x, 4);
				Assert.NotNull(Find("Ball(Clone)"));
				Assert.NotNull(Find("BallTee(Clone)"));
				Assert.Equal(7, GameObject.FindGameObjectsWithTag("Enemy").Length);
				Assert.Equal(11, GameObject.FindGameObjectsWithTag("Blocker").Length);
				// Dragging to z = −1 from the ball's landing spot draws the route; the route must
				// hold more than ten waypoints.
				RunFromTheBall(p, -1);
				Assert.True(Returner.hasBall);
				Assert.True(Find("LineObject(Clone)").GetComponent<LineObject>().wayPoints.length > 10);
				// The seed fixes the kickoff dice, and with them the play. Seed 1 ends in the end
				// zone at distance 80, and seed 2 in a tackle at 50, flagged by isDead.
				UntilResult(p);
				Assert.True(Shows(result));
				Assert.Equal(distance, Returner.distance);
				Assert.Equal(distance == 80, Returner.isInEndzone);
				Assert.Equal(distance == 50, Returner.isDead);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ARunnerWhoLeavesTheKickIsToldAndTheKickersRecoverIt() {
			using (var p = new Play(Play.Veteran)) {
				ToGame(p, seed: 3);
				UntilKicked(p);
				// The drag starts 0.35 s after the kick, so the returner runs his route before the
				// ball comes down, and he ends at distance 80 without it.
				p.Do("wait 0.35");
				Drag(p, 2, -4, 1, -2);
				p.Do("wait 12", "screen");
				Assert.False(Returner.hasBall);
				Assert.Equal(80, Returner.distance);
				Assert.True(Shows("YOU FORGOT THE BALL!"));
				p.Do("wait 10", "screen");
				Assert.True(Shows("KICK RECOVERED"));
				Assert.Equal(1, Vars.onsides);
				Assert.Equal(0, Board.player1Points);
				// The clock run down by the recovered kick is saved for a resume.
				Assert.InRange(PlayerPrefs.GetInt("PERSISTED_CLOCK"), 1, 19);
				Assert.Empty(Engine.errors);
			}
		}

		static GameController Controller { get { return Find("GameController").GetComponent<GameController>(); } }

		/// <summary>
		/// The clock is the first ScoreBoard control whose text holds a colon, such as "0:20". The
		/// tests below read its seconds as the text after the first two characters.
		/// </summary>
		static string Clock() { return GUI.controls.First(c => c.owner == "ScoreBoard@ScoreBoard" && c.text.Contains(":")).text; }

		/// <summary>
		/// Scores after a forced tackle: the opponent has 7 in most cases, 10 after a tackle inside
		/// the 20 and 12 after a safety at −1, while only 60 and 95 score for the player.
		/// </summary>
		[Theory]
		[InlineData(60, "FIELD GOAL RANGE!", 3, 7)]
		[InlineData(25, null, 0, 7)]
		[InlineData(10, "INSIDE THE 20", 0, 10)]
		[InlineData(-1, "SAFETY", 0, 12)]
		[InlineData(95, "TOUCHDOWN!", 7, 7)]
		public void ATackleScoresByTheLastLineCrossed(int distance, string message, int points, int opponent) {
			using (var p = new Play(Play.Veteran)) {
				ToGame(p);
				// Four seconds let the kickoff begin before the tackle coroutine is started
				// straight on the controller, with no collision needed.
				p.Do("wait 4");
				Controller.StartCoroutine(Controller.CollisionWithEnemy(distance));
				p.Do("wait 1.5", "screen");
				Assert.Equal(message != null, GUI.controls.Any(c => c.owner.StartsWith("ResultMessage")));
				if (message != null) Assert.True(Shows(message));
				Assert.Equal(points, Board.player1Points);
				Assert.Equal(opponent, Board.player2Points);
				// The extra two seconds pass before the saved-match keys are read, which must then
				// match the scoreboard.
				p.Do("wait 2");
				Assert.Equal(points, PlayerPrefs.GetInt("PERSISTED_PLAYER_POINTS"));
				Assert.Equal(opponent, PlayerPrefs.GetInt("PERSISTED_ENEMY_POINTS"));
				Assert.Empty(Engine.errors);
			}
		}

		/// <summary>
		/// Sets up a saved match of tournament 1 with both scores and the seconds left on the
		/// clock. "ROOKIE: RESUME" then continues it.
		/// </summary>
		static void Persisted(Play p, int points, int opponent, int clock) {
			Play.Veteran(p);
			PlayerPrefs.SetInt("PERSISTED_TOURNAMENT", 1);
			PlayerPrefs.SetInt("PERSISTED_PLAYER_POINTS", points);
			PlayerPrefs.SetInt("PERSISTED_ENEMY_POINTS", opponent);
			PlayerPrefs.SetInt("PERSISTED_CLOCK", clock);
		}

		[Fact]
		public void ATieAtTheEndGoesToOvertimeAndTheNextScoreEndsTheMatch() {
			// A 7–7 tie with one second left: after six seconds the clock reads 0:00.
			using (var p = new Play(pp => Persisted(pp, 7, 7, 1))) {
				ToGame(p, "ROOKIE: RESUME");
				p.Do("wait 6", "screen");
				Assert.Equal("0:00", Clock());
				// A tackle at 25 scores nothing, so the tie holds and the Game scene stays, with
				// the clock drawn in the "overtime" style. The next tackle at 60 is worth 3, which
				// wins and moves to WinnerLoser.
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				p.Do("wait 5", "screen");
				Assert.Equal("Game", Engine.loadedLevelName);
				Assert.Contains(GUI.controls, c => c.text == "0:00" && c.style == "overtime");
				Controller.StartCoroutine(Controller.CollisionWithEnemy(60));
				string end = p.Do("wait 5");
				Assert.Contains("NewProgressionEvent Complete level:tournament01:round1 10", end);
				Assert.Contains("scene: WinnerLoser", end);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheClockRunsFromEachKickoffAndATouchdownWhileBehindBuysTime() {
			using (var p = new Play(Play.Veteran)) {
				ToGame(p);
				p.Do("screen");
				Assert.Equal("0:20", Clock());
				p.Do("wait 5", "screen");
				string running = Clock();
				p.Do("wait 2", "screen");
				// Seconds fall one for one with game time. For example, "0:13" read now must read
				// "0:11" two seconds later.
				Assert.Equal(int.Parse(running.Substring(2)) - 2, int.Parse(Clock().Substring(2)));
				// A tackle at 10 leaves the opponent 10–0 up, as in the theory above, and the
				// clock then stays frozen between plays. The touchdown that follows therefore
				// comes while behind, and "+:05" shows five seconds added.
				Controller.StartCoroutine(Controller.CollisionWithEnemy(10));
				p.Do("wait 3", "screen");
				string stopped = Clock();
				p.Do("wait 2", "screen");
				Assert.Equal(stopped, Clock());
				p.Do("wait 6");
				Controller.StartCoroutine(Controller.CollisionWithTouchdown());
				p.Do("wait 1", "screen");
				Assert.True(Shows("+:05"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void AnInterruptedGameResumesWithItsScoreAndClock() {
			using (var p = new Play(Play.Veteran)) {
				ToGame(p);
				p.Do("wait 2");
				// A drag from the returner's spot toward z = −1 at two seconds ends in a touchdown
				// within 16 s, and the saved player score becomes 7.
				Drag(p, 2, -4, 1.5f, -1);
				p.Do("wait 16");
				Assert.Equal(7, PlayerPrefs.GetInt("PERSISTED_PLAYER_POINTS"));
				int clock = PlayerPrefs.GetInt("PERSISTED_CLOCK");
				Assert.InRange(clock, 1, 19);
				// Restart runs the program again on the same prefs file. The clock must show the
				// saved seconds, for example 7 as "0:07", and the third and fourth ScoreBoard
				// controls the two scores.
				p.Restart();
				Assert.Contains("scene: Game", ToGame(p, "ROOKIE: RESUME"));
				p.Do("screen");
				Assert.Equal("0:" + clock.ToString("00"), Clock());
				Assert.Equal(new[] { "7", "7" }, GUI.controls.Where(c => c.owner == "ScoreBoard@ScoreBoard").Skip(2).Take(2).Select(c => c.text));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void PauseStopsTheClockTheAppGoingAwayPausesAndAForfeitCapsTheVideoPrize() {
			using (var p = new Play(Play.Veteran)) {
				ToGame(p);
				// The saved prize of 400 has to come down to 250 after the forfeit.
				PlayerPrefs.SetInt("vunglePrize", 400);
				p.Do("wait 6", "click PAUSE", "wait 0.1", "screen");
				Assert.True(Shows("PAUSED"));
				Assert.Equal(0, Time.timeScale);
				string clock = Clock();
				p.Do("wait 3", "screen");
				Assert.Equal(clock, Clock());
				p.Do("click RESUME", "wait 2", "screen");
				Assert.Equal(1, Time.timeScale);
				Assert.False(Shows("PAUSED"));
				Assert.NotEqual(clock, Clock());
				// Sending the app to the background and back pauses the game by itself, just as
				// the PAUSE button does, with timeScale at 0.
				p.Do("background", "foreground", "wait 1", "screen");
				Assert.True(Shows("PAUSED"));
				Assert.Equal(0, Time.timeScale);
				// One forfeit passes through WinnerLoser to GameSummary within three seconds.
				string end = p.Do("click FORFEIT", "wait 3", "screen");
				Assert.Equal(250, PlayerPrefs.GetInt("vunglePrize"));
				Assert.Contains("scene: WinnerLoser", end);
				Assert.Contains("scene: GameSummary", end);
				Assert.True(Shows("FORFEITED"));
				Assert.True(Shows("ELIMINATED FROM TOURNAMENT"));
				Assert.Empty(Engine.errors);
			}
		}

		static string Next(Play p) {
			// The tutorial's next button is clicked by its index in GUI.controls. The output
			// returned includes a screen dump.
			int next = GUI.controls.ToList().FindIndex(c => c.owner.StartsWith("TutorialButtonNext"));
			return p.Do("click " + next, "wait 1", "screen");
		}

		[Fact]
		public void TheTutorialStepsThroughCatchingRunningAndBlockersToTheScrimmage() {
			UnityEngine.Random.source = new System.Random(1);
			using (var p = new Play()) {
				// A player with no saved prefs goes from the first menu straight into the tutorial
				// stage, numbered 0.
				Assert.Contains("scene: Game", p.Do("wait 3", "click play", "wait 1", "screen"));
				Assert.Equal(0, Vars.currentStage.num);
				Assert.True(Shows("WELCOME TO KICKOFF RETURN!"));
				Assert.Null(Find("Ball(Clone)"));
				p.Do("wait 7", "screen");
				Assert.True(Shows("DRAG FROM YOUR RETURNER TO DRAW HIS ROUTE"));
				// A drag drawn with no ball in play still carries the returner to distance 100.
				// The tutorial shows no warning about the ball here.
				Drag(p, 2, -4, 2, -2);
				p.Do("wait 12", "screen");
				Assert.Equal(100, Returner.distance);
				Assert.False(Shows("YOU FORGOT THE BALL!"));
				Next(p);
				Assert.Equal(1, Vars.introStep);
				Assert.True(Shows("CATCH THE KICK: RUN TO THE BALL"));
				Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
				RunFromTheBall(p, -2);
				// Waits up to ten seconds, in 0.1 s steps, for the catch. The extra 0.6 s gives
				// the tutorial's next message time to appear.
				for (int i = 0; i < 100 && !Returner.hasBall; i++) p.Do("wait 0.1");
				p.Do("wait 0.6");
				Assert.True(Shows("NICE CATCH! NOW RUN FOR THE END ZONE"));
				p.Do("wait 12", "screen");
				Assert.True(Shows("TOUCHDOWN!"));
				Next(p);
				Assert.True(Shows("DODGE THE TACKLERS"));
				Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
				Assert.Empty(GameObject.FindGameObjectsWithTag("Blocker"));
				p.Do("wait 5");
				Next(p);
				Assert.True(Shows("YOUR BLOCKERS CLEAR THE WAY"));
				Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Blocker"));
				p.Do("wait 5");
				// The last tutorial step leads to a Matchup. Its game is stage 999, with a 40
				// second clock and the BOBCATS shown.
				Assert.Contains("scene: Matchup", Next(p));
				Assert.True(Shows("BOBCATS"));
				int play = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("DisplayMatchup"));
				Assert.Contains("scene: Game", p.Do("click " + play, "wait 2", "screen"));
				Assert.Equal(999, Vars.currentStage.num);
				Assert.Equal("0:40", Clock());
				Assert.True(Shows("BOBCATS") && Shows("6"));
				Assert.Empty(Engine.errors);
			}
			using (var p = new Play()) {
				// A second fresh run pauses the tutorial and quits. Quitting must bring timeScale
				// back to 1, so the next scene is not left frozen at 0.
				p.Do("wait 3", "click play", "wait 1", "click PAUSE", "wait 0.1", "screen");
				Assert.Contains("scene: TeamConfig", p.Do("click QUIT", "wait 1"));
				Assert.Equal(1, Time.timeScale);
			}
		}

		// Resumes a match at 0:01 and ends it with the next play.
		static string EndMatch(Play p, string tournament = "ROOKIE: RESUME") {
			ToGame(p, tournament);
			p.Do("wait 6");
			Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
			return p.Do("wait 5.6", "screen");
		}

		[Fact]
		public void AWonMatchShowsYouWonAndTheStarAndAddsToTheLifetimeStats() {
			// After the 14–7 win, the lifetime points grow by the match's 14 (30 + 14 = 44). The
			// highest score stays 20, since 14 is below it.
			using (var p = new Play(pp => { Persisted(pp, 14, 7, 1); PlayerPrefs.SetInt("totalPoints", 30); PlayerPrefs.SetInt("highestPoints", 20); })) {
				ToGame(p, "ROOKIE: RESUME");
				p.Do("wait 6");
				Controller.ReturnerHitFieldStar();
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				Assert.Contains("scene: WinnerLoser", p.Do("wait 5.6", "screen"));
				Assert.True(Shows("YOU WON"));
				Assert.Contains(GUI.controls, c => c.style == "star" && c.image == "starAchievedIcon");
				// A value of −1 clears the saved match. The round's star is written once the
				// GameSummary scene has loaded.
				Assert.Equal(-1, PlayerPrefs.GetInt("PERSISTED_TOURNAMENT"));
				Assert.Equal(1, PlayerPrefs.GetInt("totalWins"));
				Assert.Equal(44, PlayerPrefs.GetInt("totalPoints"));
				Assert.Equal(20, PlayerPrefs.GetInt("highestPoints"));
				Assert.Equal(1, PlayerPrefs.GetInt("highest20to49"));
				Assert.Contains("scene: GameSummary", p.Do("wait 2"));
				Assert.Equal(1, PlayerPrefs.GetInt("STAGE_ROUND_STAR_1_1"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheFieldStarShowsOnceOnALastChanceKickoffAndCountsWhenRunThroughWithTheBall() {
			// A 7–7 match with 12 seconds left. The star is hidden on the first kickoff and
			// appears only on the one after the tackle.
			using (var p = new Play(pp => Persisted(pp, 7, 7, 12))) {
				ToGame(p, "ROOKIE: RESUME");
				p.Do("wait 0.1");
				Assert.False(Controller.fieldStar.gameObject.activeInHierarchy);
				p.Do("wait 2");
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				p.Do("wait 4.5");
				var star = Controller.fieldStar;
				Assert.True(star.gameObject.activeInHierarchy && star.isVisible);
				UntilKicked(p);
				p.Do("wait 1.2");
				var ball = Find("Ball(Clone)").transform.position;
				var spot = star.transform.position;
				// The route runs from the ball's landing spot to the star, so the returner passes
				// through the star while holding the ball.
				Drag(p, ball.x, ball.z, spot.x, spot.z);
				p.Do("wait 8");
				Assert.True(Returner.hasBall);
				Assert.True(Vars.gotStar);
				// After one more play the star is gone, so it is shown only once.
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				p.Do("wait 4.5");
				Assert.False(star.gameObject.activeInHierarchy);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void AWonChampionshipPaysTouchdownsWinBonusAndPrizeTimesTheBoxOfficeOnceClaimed() {
			// Round 3 of stage 1, leading 21–13 with one second left: the forced touchdown wins
			// the tournament. POWERUP_3 is the item the earnings are checked against.
			using (var p = new Play(pp => { Persisted(pp, 21, 13, 1); PlayerPrefs.SetInt("STAGE_CURRENT_ROUND_1", 3); PlayerPrefs.SetInt("POWERUP_3", 1); })) {
				ToGame(p, "ROOKIE: RESUME");
				Assert.Equal(3, Vars.currentStage.currentRound);
				p.Do("wait 6");
				Controller.StartCoroutine(Controller.CollisionWithTouchdown());
				string summary = p.Do("wait 8", "screen");
				Assert.Contains("scene: GameSummary", summary);
				Assert.DoesNotContain("(SceneFader@", summary);
				Assert.True(Shows("YOU WON THE TOURNAMENT!"));
				Assert.True(Shows("CHAMPIONSHIP"));
				Assert.Equal(1, PlayerPrefs.GetInt("STAGE_COMPLETED_1"));
				Assert.Equal(1, PlayerPrefs.GetInt("STAGE_CURRENT_ROUND_1"));
				// The expected labels depend on the real weekday. On Sundays the touchdown pay
				// shows as half, $42, marked X2, and the prize as $2,100 X2.
				bool sunday = DateTime.Now.DayOfWeek == DayOfWeek.Sunday;
				// A first championship pays first-run rates: 85 a touchdown.
				Assert.True(Shows(sunday ? "$42 X2" : "$85"));
				Assert.True(Shows(sunday ? "$2,100 X2" : "$2,100"));
				string total = GUI.controls.First(c => c.style == "TotalEarnings").text;
				int credits = PlayerPrefs.GetInt("CREDITS");
				p.Do("click CLAIM");
				int earned = PlayerPrefs.GetInt("CREDITS") - credits;
				Assert.Equal(total, "$" + earned.ToString("n0"));
				// Earnings come out as a multiple of three. Divided by three, they lie between 85
				// + 235 + 2100 = 2420 and 85 + 274 + 4200 = 4559, the top bound allowing for the
				// doubled Sunday prize.
				Assert.Equal(0, earned % 3);
				Assert.InRange(earned / 3, 85 + 235 + 2100, 85 + 274 + 4200);
				// A second CLAIM only leaves for TeamConfig and must not pay again.
				Assert.Contains("scene: TeamConfig", p.Do("click CLAIM", "wait 2"));
				Assert.Equal(credits + earned, PlayerPrefs.GetInt("CREDITS"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ALostChampionshipMayBeReplayedOnceFreeThenOnlyByPaying() {
			// With stages 1 and 2 complete and stage 3 at round 3, the CAPTAIN button opens that
			// stage's championship.
			using (var p = new Play(pp => { Play.Veteran(pp); PlayerPrefs.SetInt("STAGE_COMPLETED_1", 1); PlayerPrefs.SetInt("STAGE_COMPLETED_2", 1); PlayerPrefs.SetInt("STAGE_CURRENT_ROUND_3", 3); })) {
				ToGame(p, "CAPTAIN");
				Assert.Equal(3, Vars.currentStage.num);
				p.Do("wait 1", "click PAUSE", "wait 0.1");
				Assert.Contains("scene: GameSummary", p.Do("click FORFEIT", "wait 3", "screen"));
				Assert.True(Shows("1 FREE"));
				// The free replay returns to the Matchup on the same round and writes
				// used_free_redo_5.
				Assert.Contains("scene: Matchup", p.Do("click 1 FREE", "wait 1"));
				Assert.Equal(1, PlayerPrefs.GetInt("used_free_redo_5"));
				Assert.Equal(3, Vars.currentStage.currentRound);
				UnityEngine.Random.source = new System.Random(1);
				int play = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("DisplayMatchup"));
				p.Do("click " + play, "wait 2", "click PAUSE", "wait 0.1");
				p.Do("click FORFEIT", "wait 3", "screen");
				Assert.True(Shows("USD 0.99"));
				// After the paid replay no scene loads within three seconds, and the stage's round
				// is back at 1.
				string paid = p.Do("click USD 0.99", "wait 3", "screen");
				Assert.DoesNotContain("scene:", paid);
				Assert.Equal(1, PlayerPrefs.GetInt("STAGE_CURRENT_ROUND_3"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheMatchIsRecordedPausedBetweenPlaysStoppedAtTheEndAndReplayedFromTheSummary() {
			using (var p = new Play(pp => { Persisted(pp, 14, 7, 3); PlayerPrefs.SetInt("REPLAYS_ON", 1); })) {
				// REPLAYS_ON makes the game record the match. Recording pauses and resumes between
				// plays, stops without a pause at the end, and the GameSummary button plays the
				// last recording.
				string first = ToGame(p, "ROOKIE: RESUME") + p.Do("wait 4");
				Assert.Contains("StartRecording", first);
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				string between = p.Do("wait 10");
				Assert.Contains("PauseRecording", between);
				Assert.Contains("ResumeRecording", between);
				Controller.StartCoroutine(Controller.CollisionWithEnemy(25));
				string end = p.Do("wait 8", "screen");
				Assert.Contains("StopRecording", end);
				Assert.DoesNotContain("PauseRecording", end);
				Assert.Contains("scene: GameSummary", end);
				int replay = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("GameSummary"));
				Assert.Contains("PlayLastRecording", p.Do("click " + replay));
				Assert.Empty(Engine.errors);
			}
		}
	}
}
