/*
 * Builds the Game, WinnerLoser and GameSummary scenes by creating objects, attaching script
 * components and filling their fields. It also builds the player, line, input, ball and tee
 * templates that KickoffManager receives for later instantiation. Field positions derive from
 * goalZ and unitsPerYard, so changing goalZ moves the end zone, yard lines, field edge and
 * end-zone art together. Add fills blank art fields before a setter runs, so any value a setter
 * assigns replaces the placeholder.
 */
using UnityEngine;

namespace Host {
	// The play scenes: Game (one kickoff return after another), WinnerLoser and GameSummary.
	// The field runs along z: the returner's goal line at z -4.6, one unit is 8 yards, so the
	// 20, 30, 50 and 80 yard lines lie at -2.1, -0.85, 1.65 and 5.4 and the far goal line at 7.9.
	static partial class Scenes {
		/// <summary>
		/// Every field z in this file is measured from this line, directly or through YardZ.
		/// </summary>
		const float goalZ = -4.6f;
		const float unitsPerYard = 0.125f;

		/// <summary>
		/// Maps yards from the returner's goal line to z, for example YardZ(30) = -4.6 + 30 * 0.125
		/// = -0.85; inputs below 0 or above 100 extrapolate, since nothing clamps them.
		/// </summary>
		static float YardZ(float yards) { return goalZ + yards * unitsPerYard; }

		/// <summary>
		/// Gives exactly count blank materials named prefix0 up to prefix(count-1), so
		/// Materials("uniform", 18) yields uniform0 to uniform17.
		/// </summary>
		static Material[] Materials(string prefix, int count) {
			var m = new Material[count];
			for (int i = 0; i < count; i++) m[i] = new Material { name = prefix + i };
			return m;
		}

		/// <summary>
		/// Returns the same object so placement can wrap creation in one expression, as in
		/// At(Template(...), x, y, z).
		/// </summary>
		static GameObject At(GameObject go, float x, float y, float z) {
			go.transform.position = new Vector3(x, y, z);
			return go;
		}

		// A still trigger box on the field.
		static BoxCollider Zone(GameObject go, float width, float height, float depth) {
			// As a trigger the box reports overlaps without stopping bodies; width runs along x,
			// height along y and depth along z.
			return Add<BoxCollider>(go, b => { b.isTrigger = true; b.size = new Vector3(width, height, depth); });
		}

		// The body every player template shares: rigidbody, sphere, animation and the model the
		// scripts dress in a uniform (PlayerModel/Cube).
		static GameObject Player(string name, string tag, float radius) {
			// The root is a template, so none of this enters the scene until instantiated; the
			// model chain is root, then PlayerModel, then Cube carrying the skinned renderer.
			var go = Template(name, tag);
			Add<Rigidbody>(go);
			Add<SphereCollider>(go, s => s.radius = radius);
			Add<Animation>(go);
			Add<SkinnedMeshRenderer>(Template("Cube", null, Template("PlayerModel", null, go)));
			return go;
		}

		/// <summary>
		/// The avatar template is the return value and the other six templates come back through
		/// the out parameters; all seven are templates, so BuildGame places none of them in the
		/// scene itself.
		/// </summary>
		static GameObject GamePrefabs(out GameObject input, out GameObject line, out GameObject blocker, out GameObject enemy, out GameObject ball, out GameObject tee) {
			// The returner waits at x 2, z -4 for the kick; his child trigger meets the yard lines
			// and the end zone.
			var avatar = Player("PlayerAvatar", "Avatar", 0.3f);
			var ballModel = Template("BallModel", null, avatar);
			Add<MeshRenderer>(ballModel);
			var highlight = Template("Highlight", null, avatar);
			Add<MeshRenderer>(highlight);
			highlight.transform.localScale = new Vector3(0.01f, 1, 0.01f);
			// The highlight starts inactive and flattened to 0.01 in x and z, so it stays hidden
			// until something activates it.
			highlight.SetActive(false);
			var trigger = Template("YardLineTrigger", null, avatar);
			Zone(trigger, 0.4f, 0.6f, 0.4f);
			// Added after the child objects exist, so the setter can hand their references to
			// PlayerAvatar.
			var avatarComp = Add<PlayerAvatar>(avatar, a => {
				a.ballModel = ballModel;
				a.highlight = highlight;
				a.uniformMaterials = Materials("uniform", 18);
			});
			Add<PlayerYardLineTrigger>(trigger, t => t.playerAvatar = avatarComp);
			// The y of 0.3 equals the sphere radius, so the returner's collider rests on y 0.
			At(avatar, 2, 0.3f, -4);

			line = Template("LineObject");
			Add<MeshFilter>(line);
			Add<MeshRenderer>(line);
			Add<CustomLineRenderer>(line);
			Add<LineObject>(line);

			// The touch pad lies over the whole field, above the players, so a press anywhere on
			// the field starts a route and the drag is traced over it.
			input = At(Template("AvatarInput"), -1, 5, 2);
			Add<AudioSource>(input);
			Zone(input, 16, 0.1f, 26);
			Add<AvatarInput>(input);

			blocker = Player("Blocker", "Blocker", 0.3f);
			Add<Blocker>(blocker);
			// Blockers get the same 18 uniform materials as the returner, as a separate array.
			Add<BlockerMotor>(blocker, m => { m.speed = 0.5f; m.uniformMaterials = Materials("uniform", 18); });

			enemy = Player("Enemy", "Enemy", 0.3f);
			// Player already added this Rigidbody, so EnemyMotor is given the enemy's own body.
			var enemyBody = enemy.GetComponent<Rigidbody>();
			Add<EnemyMotor>(enemy, m => { m.rigidBody = enemyBody; m.uniformMaterials = Materials("enemy", 10); });

			// The ball sits on the tee beside the kicker (x -1.05, z 3.5) and flies toward -z;
			// with the stage 1 kick alterations it comes down within reach of the waiting returner.
			tee = At(Template("BallTee"), -0.5f, 0, 3);
			Add<MeshRenderer>(tee);
			// The ball starts 0.3 above the tee at the same x and z.
			ball = At(Template("Ball", "Ball"), -0.5f, 0.3f, 3);
			Add<Rigidbody>(ball);
			Add<CapsuleCollider>(ball, c => { c.radius = 0.15f; c.height = 0.3f; });
			// The solid capsule (radius 0.15) handles collisions, while this trigger sphere of
			// twice that radius reports overlaps before the bodies touch.
			Add<SphereCollider>(ball, s => { s.isTrigger = true; s.radius = 0.3f; });
			Add<MeshRenderer>(ball);
			Add<ParticleSystem>(ball);
			Add<Ball>(ball, b => { b.kickArc = 5; b.kickDistance = 7.8f; b.kickLateral = 2.36f; });
			return avatar;
		}

		static void BuildGame() {
			var gameVars = GameObject.Find("GameVars")?.GetComponent<GameVars>();
			// If there is no GameVars object, no GameVars component or no current stage, tutorial
			// stays false; only stage number 0 builds the tutorial objects at the end.
			bool tutorial = gameVars != null && gameVars.currentStage != null && gameVars.currentStage.num == 0;

			var cam = Obj("Main Camera", "MainCamera");
			// The camera is centred on the same x -1, z 2 as the touch pad.
			Add<Camera>(cam, c => { c.centerX = -1; c.centerZ = 2; c.unitsPerPixel = 0.02f; });
			Add<Animation>(cam);

			var avatar = GamePrefabs(out GameObject input, out GameObject line, out GameObject blocker, out GameObject enemy, out GameObject ball, out GameObject tee);
			var kickoff = Obj("KickoffManager");
			// KickoffManager keeps all seven templates; none of them is placed in the scene here.
			Add<KickoffManager>(kickoff, k => {
				k.playerAvatarPrefab = avatar;
				k.lineObjectPrefab = line;
				k.avatarInputPrefab = input;
				k.blockerPrefab = blocker;
				k.enemyPrefab = enemy;
				k.ballPrefab = ball;
				k.ballTeePrefab = tee;
			});

			var score = Obj("ScoreBoard");
			Add<ScoreBoard>(score, s => {
				s.scoreArea = R(0.5f, 0.05f, 1, 0.1f);
				s.player1NameBox = R(0.15f, 0.3f, 0.3f, 0.5f);
				s.player2NameBox = R(0.85f, 0.3f, 0.3f, 0.5f);
				s.player1ScoreBox = R(0.15f, 0.8f, 0.3f, 0.5f);
				s.player2ScoreBox = R(0.85f, 0.8f, 0.3f, 0.5f);
				s.timeLeftBox = R(0.5f, 0.5f, 0.3f, 0.8f);
			});
			var voice = Obj("VoiceOvers");
			Add<AudioSource>(voice);
			Add<VoiceOvers>(voice);

			// The shadow starts under the ball on its tee, 0.01 above the ground.
			var shadow = At(Obj("BallShadow"), -0.5f, 0.01f, 3);
			Add<MeshRenderer>(shadow);
			// The wall behind the returner's end zone.
			var edge = At(Obj("FieldEdge"), -1, 1, goalZ - 2);
			Add<BoxCollider>(edge, b => b.size = new Vector3(16, 2, 0.2f));

			// YardZ(100) + 0.65 = 8.55; with a depth of 1.25 the box runs from 7.925 to 9.175,
			// starting just past the far goal line.
			var endZone = At(Obj("EndZone", "EndZone"), -1, 0.5f, YardZ(100) + 0.65f);
			Add<EndZone>(endZone);
			Zone(endZone, 16, 1, 1.25f);
			int[] lines = { -1, 20, 30, 50, 80, 100 };
			foreach (int d in lines) {
				// The line below 0 lies just behind the returner's goal line (a tackle past it is a
				// safety); the 100 line, where the run stops, just inside the far end zone.
				float z = d < 0 ? goalZ - 0.1f : d == 100 ? YardZ(100) + 0.3f : YardZ(d);
				var yard = At(Obj("YardLine" + d, "YardLineTrigger"), -1, 0.5f, z);
				// distance keeps the list value as it is, so the line behind the goal reports -1.
				Add<YardLine>(yard, y => y.distance = d);
				Zone(yard, 16, 1, 0.1f);
			}
			// Both the colour and the text sit at z -5.2, inside the returner's end zone.
			var endColor = At(Obj("EndzoneColor"), -1, 0, goalZ - 0.6f);
			Add<MeshRenderer>(endColor);
			Add<EndzoneColor>(endColor, e => e.materials = Materials("endzone", 10));
			var endText = At(Obj("EndzoneText"), -1, 0.01f, goalZ - 0.6f);
			Add<TextMesh>(endText, t => t.text = "YOUR TEAM");
			Add<EndzoneText>(endText);

			var star = Obj("FieldStar");
			// The trigger is a child of the star, so it moves with it.
			Zone(Obj("FieldStarTrigger", "FieldStarTrigger", star), 2, 2, 2);
			At(star, 0, 0.3f, 1).transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			var starRenderer = Add<MeshRenderer>(star, r => r.material = new Material { name = "star" });
			// FieldStar gets one-element material arrays for its normal and activated looks,
			// separate from the renderer's own starting material.
			var fieldStar = Add<FieldStar>(star, f => { f.meshRenderer = starRenderer; f.mat = Materials("star", 1); f.mat_activated = Materials("star_activated", 1); });

			// The result message and pause popup are templates handed to GameController rather
			// than scene objects.
			var result = Template("ResultMessage", "ResultMessage");
			Add<ResultMessage>(result, r => { r.area = R(0.5f, 0.2f, 1, 0.15f); r.message = R(0.5f, 0.5f, 1, 1); });
			var pause = Template("PopupPause");
			Add<PopupPause>(pause, p => {
				p.area = R(0.5f, 0.5f, 0.8f, 0.4f);
				p.box = R(0.5f, 0.5f, 1, 1);
				p.txt = "PAUSED";
				p.button1 = R(0.3f, 0.8f, 0.35f, 0.2f);
				p.button1Txt = "FORFEIT";
				p.button2 = R(0.7f, 0.8f, 0.35f, 0.2f);
				p.button2Txt = "RESUME";
			});
			// Each banner is a template that carries a Destroyer set to two seconds.
			GameObject Banner(string name) {
				var b = Template(name);
				Add<MeshRenderer>(b);
				Add<Destroyer>(b, d => d.seconds = 2);
				return b;
			}

			var controller = Obj("GameController");
			Add<AudioSource>(controller);
			// GameController receives the camera, managers, templates, banners, star, shadow and
			// edge built above, so it must be added after all of them.
			Add<GameController>(controller, g => {
				g.mainCamera = cam;
				g.kickoffManager = kickoff;
				g.scoreBoard = score;
				g.resultMessage = result;
				g.popupPause = pause;
				g.round1Img = Banner("Round1");
				g.round2Img = Banner("Round2");
				g.championshipImg = Banner("Championship");
				g.fieldStar = fieldStar;
				g.ballShadow = shadow;
				g.fieldEdge = edge;
			});

			Add<ButtonPause>(Obj("ButtonPause"), b => { b.txt = "PAUSE"; b.area = R(0.9f, 0.95f, 0.15f, 0.06f); b.box = Box(); });
			Add<SoundToggle>(Obj("SoundToggle"), s => { s.inGameplay = true; s.area = R(0.15f, 0.95f, 0.25f, 0.06f); s.box = Box(); });
			if (tutorial) {
				Add<TutorialMessageThin>(Obj("TutorialMessage"), t => {
					t.area = R(0.5f, 0.2f, 1, 0.12f);
					t.messageBox = R(0.5f, 0.5f, 1, 1);
					// Nine messages; TutorialMessageThin and the NEXT button exist only in the
					// tutorial stage.
					t.messages = new[] {
						"WELCOME TO KICKOFF RETURN!",
						"DRAG FROM YOUR RETURNER TO DRAW HIS ROUTE",
						"CATCH THE KICK: RUN TO THE BALL",
						"NICE CATCH! NOW RUN FOR THE END ZONE",
						"TOUCHDOWN!",
						"TACKLED! BREAK TACKLES BY RUNNING FAST",
						"DODGE THE TACKLERS",
						"YOUR BLOCKERS CLEAR THE WAY",
						"YOU'RE READY FOR A SCRIMMAGE!",
					};
				});
				Add<TutorialButtonNext>(Obj("TutorialButtonNext"), t => { t.text = "NEXT"; t.area = R(0.5f, 0.85f, 0.4f, 0.08f); t.textBox = Box(); });
			}
		}

		static void BuildWinnerLoser() {
			var go = Obj("WinnerLoser");
			Add<AudioSource>(go);
			Add<WinnerLoser>(go, w => { w.area = R(0.5f, 0.4f, 1, 0.3f); w.message = Box(); w.star = R(0.5f, 1.5f, 0.3f, 0.3f); });
		}

		// The redo and tweet buttons read the round before GameSummary's Start completes it, and the
		// claim button sees the winnings not yet calculated, so their scripts come first.
		static void BuildGameSummary() {
			// The scene's own GameVars comes first, before the controls that read it.
			SceneGameVars();
			Title("GAME SUMMARY");
			var go = Obj("GameSummary");
			Add<ButtonRedoChamp>(Obj("ButtonRedoChamp"), b => { b.buttonId = "REDO_CHAMP"; b.scene = "Matchup"; b.area = R(0.2f, 0.85f, 0.3f, 0.06f); b.box = Box(); });
			Add<ButtonTweetResults>(Obj("ButtonTweetResults"), b => { b.txt = "TWEET"; b.buttonId = "TWEET_RESULTS"; b.area = R(0.8f, 0.85f, 0.3f, 0.06f); b.box = Box(); });
			// The claim button is kept so it can be linked to GameSummary once that component
			// exists below.
			var claim = Add<ButtonClaim>(Obj("ButtonClaim"), b => {
				b.txt = "CLAIM";
				b.scene = "TeamConfig";
				b.area = R(0.5f, 0.93f, 0.5f, 0.08f);
				b.box = Box();
				b.msgBox = R(0.5f, 0.5f, 0.9f, 0.3f);
				b.msgTxtBox = R(0.5f, 0.5f, 0.8f, 0.2f);
			});
			Add<ButtonRateApp>(Obj("ButtonRateApp"), b => { b.isGameSummary = true; b.area = R(0.5f, 0.85f, 0.3f, 0.06f); b.box = Box(); });
			Add<ButtonVideoAd>(Obj("ButtonVideoAd"), b => b.box = R(0.15f, 0.93f, 0.25f, 0.08f));
			Add<CreditDisplay>(Obj("CreditDisplay"), c => { c.popupBuyCashBox = GameObject.Find("PopupBuyCashBox"); c.area = R(0.8f, 0.03f, 0.3f, 0.05f); c.creditsBox = Box(); });
			// Rows are 0.1 apart: the six stat rows fall at y 0.1 to 0.6, the bonus and prize
			// labels at 0.7 with their values at 0.8, and the total at 0.95.
			float row = 0.1f;
			// Add returns only after the setter has run, so claim receives a fully configured
			// GameSummary.
			claim.gameSummary = Add<GameSummary>(go, s => {
				s.area = R(0.5f, 0.2f, 1, 0.4f);
				s.wonOrLostBox = R(0.5f, 0.1f, 1, 0.2f);
				s.player1NameBox = R(0.25f, 0.35f, 0.5f, 0.15f);
				s.player2NameBox = R(0.75f, 0.35f, 0.5f, 0.15f);
				s.player1PointsBox = R(0.25f, 0.5f, 0.5f, 0.15f);
				s.player2PointsBox = R(0.75f, 0.5f, 0.5f, 0.15f);
				s.descBG = R(0.5f, 0.7f, 1, 0.15f);
				s.descBox = R(0.5f, 0.7f, 1, 0.15f);
				s.stageBox = R(0.5f, 0.85f, 1, 0.1f);
				s.roundBox = R(0.5f, 0.95f, 1, 0.1f);
				s.replayButtonBox = R(0.9f, 0.1f, 0.15f, 0.15f);
				s.areaMid = R(0.5f, 0.7f, 1, 0.5f);
				Rect[] labels = { R(0.3f, row, 0.5f, 0.1f), R(0.3f, 2 * row, 0.5f, 0.1f), R(0.3f, 3 * row, 0.5f, 0.1f), R(0.3f, 4 * row, 0.5f, 0.1f), R(0.3f, 5 * row, 0.5f, 0.1f), R(0.3f, 6 * row, 0.5f, 0.1f) };
				s.attemptsLblBox = labels[0]; s.tdsLblBox = labels[1]; s.midfieldsLblBox = labels[2];
				s.decentLblBox = labels[3]; s.poorLblBox = labels[4]; s.safetyLblBox = labels[5];
				s.attemptsBox = R(0.7f, row, 0.3f, 0.1f); s.tdsBox = R(0.7f, 2 * row, 0.3f, 0.1f); s.midfieldsBox = R(0.7f, 3 * row, 0.3f, 0.1f);
				s.decentBox = R(0.7f, 4 * row, 0.3f, 0.1f); s.poorBox = R(0.7f, 5 * row, 0.3f, 0.1f); s.safetyBox = R(0.7f, 6 * row, 0.3f, 0.1f);
				s.tdBonusLblBox = R(0.2f, 7 * row, 0.3f, 0.1f); s.tdBonusBox = R(0.2f, 8 * row, 0.3f, 0.1f);
				s.winBonusLblBox = R(0.5f, 7 * row, 0.3f, 0.1f); s.winBonusBox = R(0.5f, 8 * row, 0.3f, 0.1f);
				s.prizeLblBox = R(0.8f, 7 * row, 0.3f, 0.1f); s.prizeBox = R(0.8f, 8 * row, 0.3f, 0.1f);
				s.totalEarningsBox = R(0.3f, 9.5f * row, 0.4f, 0.1f); s.totalEarningsValueBox = R(0.7f, 9.5f * row, 0.4f, 0.1f);
			});
		}
	}
}
