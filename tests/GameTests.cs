using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	// The Game, WinnerLoser and GameSummary jobs, from Preload through the menus with the host's commands.
	public class GameTests {
		static void Veteran(Play p) {
			PlayerPrefs.SetInt("FIRST_APP_LAUNCH", 1);
			PlayerPrefs.SetInt("IS_MIGRATED_TO_GAME_ANALYTICS", 1);
			PlayerPrefs.SetInt("STAGE_COMPLETED_0", 1);
			PlayerPrefs.SetInt("SIGNON_STATUS", -1);
			PlayerPrefs.SetString("FREEAGENTS", "1000100000");
			PlayerPrefs.SetInt("CREDITS", 4000);
		}

		// From Preload to the kickoff of the tournament's next round; the kickoffs' dice are seeded.
		static string ToGame(Play p, string tournament = "ROOKIE", int seed = 1) {
			p.Do("wait 3", "click play", "wait 1", "click play", "wait 1", "click " + tournament, "wait 2");
			UnityEngine.Random.source = new System.Random(seed);
			int play = GUI.controls.ToList().FindIndex(c => c.kind == "button" && c.owner.StartsWith("DisplayMatchup"));
			return p.Do("click " + play, "wait 1");
		}

		static GameObject Find(string name) { return GameObject.Find(name); }
		static PlayerAvatar Returner { get { return Find("PlayerAvatar(Clone)").GetComponent<PlayerAvatar>(); } }
		static ScoreBoard Board { get { return Find("ScoreBoard").GetComponent<ScoreBoard>(); } }
		static GameVars Vars { get { return Find("GameVars").GetComponent<GameVars>(); } }

		// A drag from (x1, z1) to (x2, z2) on the field.
		static string Drag(Play p, float x1, float z1, float x2, float z2) {
			return p.Do(FormattableString.Invariant($"drag {x1} {z1} {x2} {z2}"));
		}

		// Runs frames until the kick is in the air.
		static void UntilKicked(Play p) {
			for (int i = 0; i < 200 && Find("Ball(Clone)").GetComponent<Rigidbody>().isKinematic; i++) p.Do("wait 0.02");
		}

		static bool Shows(string text) { return GUI.controls.Any(c => c.text == text); }

		[Fact]
		public void AKickIsCaughtRunBackAndScored() {
			using (var p = new Play(Veteran)) {
				Assert.Contains("scene: Game", ToGame(p));
				Assert.NotNull(Find("Ball(Clone)"));
				Assert.NotNull(Find("BallTee(Clone)"));
				Assert.Equal(7, GameObject.FindGameObjectsWithTag("Enemy").Length);
				Assert.Equal(11, GameObject.FindGameObjectsWithTag("Blocker").Length);
				p.Do("wait 2");
				Assert.True(Returner.hasBall);
				Drag(p, 2, -4, 1.5f, -1);
				Assert.True(Find("LineObject(Clone)").GetComponent<LineObject>().wayPoints.length > 10);
				string play = p.Do("wait 14", "screen");
				Assert.Equal(80, Returner.distance);
				Assert.True(Returner.isInEndzone);
				Assert.Contains("\"TOUCHDOWN!\"", play);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ARunnerWhoLeavesTheKickIsToldAndTheKickersRecoverIt() {
			using (var p = new Play(Veteran)) {
				ToGame(p, seed: 3);
				UntilKicked(p);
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
				Assert.Empty(Engine.errors);
			}
		}

		static GameController Controller { get { return Find("GameController").GetComponent<GameController>(); } }

		static string Clock() { return GUI.controls.First(c => c.owner == "ScoreBoard@ScoreBoard" && c.text.Contains(":")).text; }

		[Theory]
		[InlineData(60, "FIELD GOAL RANGE!", 3, 7)]
		[InlineData(25, null, 0, 7)]
		[InlineData(10, "INSIDE THE 20", 0, 10)]
		[InlineData(-1, "SAFETY", 0, 12)]
		[InlineData(95, "TOUCHDOWN!", 7, 7)]
		public void ATackleScoresByTheLastLineCrossed(int distance, string message, int points, int opponent) {
			using (var p = new Play(Veteran)) {
				ToGame(p);
				p.Do("wait 4");
				Controller.StartCoroutine(Controller.CollisionWithEnemy(distance));
				p.Do("wait 1.5", "screen");
				Assert.Equal(message != null, GUI.controls.Any(c => c.owner.StartsWith("ResultMessage")));
				if (message != null) Assert.True(Shows(message));
				Assert.Equal(points, Board.player1Points);
				Assert.Equal(opponent, Board.player2Points);
				p.Do("wait 2");
				Assert.Equal(points, PlayerPrefs.GetInt("PERSISTED_PLAYER_POINTS"));
				Assert.Equal(opponent, PlayerPrefs.GetInt("PERSISTED_ENEMY_POINTS"));
				Assert.Empty(Engine.errors);
			}
		}

		static void Persisted(Play p, int points, int opponent, int clock) {
			Veteran(p);
			PlayerPrefs.SetInt("PERSISTED_TOURNAMENT", 1);
			PlayerPrefs.SetInt("PERSISTED_PLAYER_POINTS", points);
			PlayerPrefs.SetInt("PERSISTED_ENEMY_POINTS", opponent);
			PlayerPrefs.SetInt("PERSISTED_CLOCK", clock);
		}

		[Fact]
		public void ATieAtTheEndGoesToOvertimeAndTheNextScoreEndsTheMatch() {
			using (var p = new Play(pp => Persisted(pp, 7, 7, 1))) {
				ToGame(p, "ROOKIE: RESUME");
				p.Do("wait 6", "screen");
				Assert.Equal("0:00", Clock());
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
			using (var p = new Play(Veteran)) {
				ToGame(p);
				p.Do("screen");
				Assert.Equal("0:20", Clock());
				p.Do("wait 5", "screen");
				string running = Clock();
				p.Do("wait 2", "screen");
				Assert.Equal(int.Parse(running.Substring(2)) - 2, int.Parse(Clock().Substring(2)));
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
			using (var p = new Play(Veteran)) {
				ToGame(p);
				p.Do("wait 2");
				Drag(p, 2, -4, 1.5f, -1);
				p.Do("wait 16");
				Assert.Equal(7, PlayerPrefs.GetInt("PERSISTED_PLAYER_POINTS"));
				int clock = PlayerPrefs.GetInt("PERSISTED_CLOCK");
				Assert.InRange(clock, 1, 19);
				p.Restart();
				Assert.Contains("scene: Game", ToGame(p, "ROOKIE: RESUME"));
				p.Do("screen");
				Assert.Equal("0:" + clock.ToString("00"), Clock());
				Assert.Equal(new[] { "7", "7" }, GUI.controls.Where(c => c.owner == "ScoreBoard@ScoreBoard").Skip(2).Take(2).Select(c => c.text));
				Assert.Empty(Engine.errors);
			}
		}
	}
}
