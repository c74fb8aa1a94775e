/*
 * Sets up each kickoff of play. It removes the previous kickoff's avatar, line, input, ball, tee,
 * blockers and enemies, waits a moment, spawns fresh ones, and resumes the scoreboard timer four
 * seconds later. Enemy and blocker placements come from digit strings with one character per grid
 * spot. Regular stages pick these by stage and round from hard-coded tables; stage 0 picks from a
 * tutorial table driven by GameVars.introStep. InstantiateFormation reads each spot through
 * GetPlayerInSpot, places an object, sets up each enemy's EnemyMotor from its digit, and pushes
 * everything into the blockers or enemies array so the next NewKickoff can destroy it. Start must
 * run first, because it finds GameVars and ScoreBoard and creates both arrays that NewKickoff
 * reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KickoffManager : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the Inspector; each kickoff instantiates fresh copies of these, enemies
    /// and blockers through InstantiateFormation.
    /// </summary>
    public GameObject avatarInputPrefab;
    public GameObject lineObjectPrefab;
    public GameObject playerAvatarPrefab;
    public GameObject blockerPrefab;
    public GameObject enemyPrefab;
    /// <summary>
    /// The ball and tee are only spawned when a kickoff has enemies: on regular stages, and on
    /// tutorial steps above 0.
    /// </summary>
    public GameObject ballPrefab;
    public GameObject ballTeePrefab;
	
	/// <summary>
	/// These hold the live instances from the latest NewKickoff, so the next call can destroy them
	/// before spawning replacements.
	/// </summary>
	private GameObject avatarInput;
	private GameObject lineObject;
	private GameObject playerAvatar;
	/// <summary>
	/// Every grid object and the kicker pushed by InstantiateFormation end up here. Elements come
	/// back as object and are coerced to UnityEngine.Object before Destroy.
	/// </summary>
	private UnityScript.Lang.Array blockers;
	private UnityScript.Lang.Array enemies;
	private GameObject ball;
	private GameObject ballTee;
	/// <summary>
	/// Found by name in Start; it supplies the current stage number, round and tutorial step.
	/// </summary>
	private GameVars gameVars;
	private GameObject scoreBoard;
	
	[System.NonSerialized]
	private static float ENEMY_GRID_START_X = -5.9f;
	[System.NonSerialized]
	private static float ENEMY_GRID_START_Y = 0.7f;
	[System.NonSerialized]
	private static float ENEMY_GRID_START_Z = 9;
	[System.NonSerialized]
	private static int ENEMY_NUM_ROWS = 6;
	[System.NonSerialized]
	private static int ENEMY_NUM_PER_ROW = 13;
	[System.NonSerialized]
	private static float ENEMY_SPACE_X = 0.81f;
	[System.NonSerialized]
	private static float ENEMY_SPACE_Z = 1.0f;
	[System.NonSerialized]
	private static float BLOCKER_GRID_START_X = -5.5f;
	[System.NonSerialized]
	private static float BLOCKER_GRID_START_Y = 0.7f;
	/// <summary>
	/// Blocker rows sit at z 1.3, -0.3 and -1.9, behind both the enemy rows and the kicker's z of
	/// 3.5.
	/// </summary>
	[System.NonSerialized]
	private static float BLOCKER_GRID_START_Z = 1.3f;
	[System.NonSerialized]
	private static int BLOCKER_NUM_ROWS = 3;
	/// <summary>
	/// GetPlayerInSpot also uses this as the row stride for every formation, enemy ones included.
	/// That only lines up because both grids have 13 columns.
	/// </summary>
	[System.NonSerialized]
	private static int BLOCKER_NUM_PER_ROW = 13;
	[System.NonSerialized]
	private static float BLOCKER_SPACE_X = 0.75f;
	[System.NonSerialized]
	private static float BLOCKER_SPACE_Z = 1.6f;

    
    // Use this for initialization
    public virtual void  Start ()
    {
		// Requires a scene object named GameVars that carries a GameVars component.
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		// Resetting to 0 means the first kickoff on stage 0 spawns no ball, tee or enemies,
		// because that branch needs introStep above 0.
		gameVars.introStep = 0;
		// Kept as a GameObject; NewKickoff later fetches its ScoreBoard component to resume the
		// timer.
		scoreBoard = GameObject.Find("ScoreBoard");
		// Both arrays must exist before the coroutine starts, because NewKickoff iterates them at
		// once.
		blockers = new UnityScript.Lang.Array();
		enemies = new UnityScript.Lang.Array();
		// Run as a coroutine because NewKickoff waits between teardown, spawning and resuming the
		// timer.
		StartCoroutine(NewKickoff());		
    }
  
	
	/// <summary>
	/// Each call tears down whatever the previous call spawned and builds the next kickoff, ending
	/// with the scoreboard timer resuming after the final waits.
	/// </summary>
	public virtual IEnumerator NewKickoff ()
	{		
		// On the first call these fields are still unassigned; on every later call they hold the
		// objects spawned last time.
		Destroy(playerAvatar);
		Destroy(lineObject);
		Destroy(avatarInput);
		Destroy(ball);
		Destroy(ballTee);
		int i = 0;
		while (i < blockers.length)
		{
			object blocker;
			blocker = blockers[i];
			// UnityScript arrays store plain objects, so anything not already a UnityEngine.Object
			// is converted by the Boo runtime before the cast.
			if (!(blocker is Object))
			{
				blocker = Boo.Lang.Runtime.RuntimeServices.Coerce(blocker, typeof(Object));
			}
			Destroy((Object) blocker);
			i++;
		}
		// Same teardown for enemies, which includes the kicker pushed by the previous enemy
		// formation.
		int j = 0;
		while (j < enemies.length)
		{
			object enemy;
			enemy = enemies[j];
			if (!(enemy is Object))
			{
				enemy = Boo.Lang.Runtime.RuntimeServices.Coerce(enemy, typeof(Object));
			}
			Destroy((Object) enemy);
			j++;
		}
		
		// Destroy takes effect at the end of the frame, so this short wait lets the old objects go
		// before the replacements appear.
		yield return new UnityEngine.WaitForSeconds (0.01f);
		// The avatar, line and input are spawned on every kickoff, tutorial or not.
		playerAvatar = (GameObject) Instantiate(playerAvatarPrefab);
		lineObject = (GameObject) Instantiate(lineObjectPrefab);
		avatarInput = (GameObject) Instantiate(avatarInputPrefab);
		
		// Stage number 0 is handled as the tutorial; its content depends on introStep rather than
		// on the round.
		if (gameVars.currentStage.num == 0)
		{
			// When introStep is 0, as Start sets it, this block is skipped and that kickoff only
			// has the avatar, line and input.
			if (gameVars.introStep > 0)
			{
				//check if this is the first time entering intro level
				int totalWins = PlayerPrefs.GetInt("totalWins");
				if (totalWins == 0)
				{
					// The event name carries the step, e.g. STARTED_TUT_STEP_2 for introStep 2.
					FlurryAnalytics.Instance().LogEvent("STARTED_TUT_STEP_" + gameVars.introStep);
				}
				ball = (GameObject) Instantiate(ballPrefab);
				ballTee = (GameObject) Instantiate(ballTeePrefab);
				// Step 1 yields the all-empty grid, so only the kicker is spawned; steps 2 and 3
				// add enemies from the tutorial table.
				InstantiateFormation(GetEnemyTutorialFormation(gameVars.introStep), enemyPrefab, enemies, ENEMY_NUM_ROWS, ENEMY_NUM_PER_ROW, ENEMY_GRID_START_X, ENEMY_GRID_START_Y, ENEMY_GRID_START_Z, ENEMY_SPACE_X, ENEMY_SPACE_Z, true);
				
				// Blockers appear only from step 3 on. Stage number 0 gives GetBlockerFormation
				// index -1, which it clamps to the first blocker layout.
				if (gameVars.introStep > 2)
				{
					InstantiateFormation(GetBlockerFormation(gameVars.currentStage.num), blockerPrefab, blockers, BLOCKER_NUM_ROWS, BLOCKER_NUM_PER_ROW, BLOCKER_GRID_START_X, BLOCKER_GRID_START_Y, BLOCKER_GRID_START_Z, BLOCKER_SPACE_X, BLOCKER_SPACE_Z, false);
				}
			}
			
			// introStep advances after the spawns, so the step just built is the one logged above.
			// When IsOnFirstTutorialStep returns true, the step is not advanced.
			if (!gameVars.IsOnFirstTutorialStep())
			{
				gameVars.introStep = gameVars.introStep + 1;
			}
		
		}
		else
		{
			// Regular stages always get a ball, a tee, enemies with a kicker, and blockers.
			ball = (GameObject) Instantiate(ballPrefab);
			ballTee = (GameObject) Instantiate(ballTeePrefab);
			// The round picks among consecutive enemy layouts for the stage; GetEnemyFormation
			// holds the index math.
			string enemyFormation = GetEnemyFormation(gameVars.currentStage.num, gameVars.currentStage.currentRound);		
			InstantiateFormation(enemyFormation, enemyPrefab, enemies, ENEMY_NUM_ROWS, ENEMY_NUM_PER_ROW, ENEMY_GRID_START_X, ENEMY_GRID_START_Y, ENEMY_GRID_START_Z, ENEMY_SPACE_X, ENEMY_SPACE_Z, true);
			
			// The blocker layout depends on the stage only, not on the round.
			string blockerFormation = GetBlockerFormation(gameVars.currentStage.num);	
			InstantiateFormation(blockerFormation, blockerPrefab, blockers, BLOCKER_NUM_ROWS, BLOCKER_NUM_PER_ROW, BLOCKER_GRID_START_X, BLOCKER_GRID_START_Y, BLOCKER_GRID_START_Z, BLOCKER_SPACE_X, BLOCKER_SPACE_Z, false);
		}
		// scoreBoard is already a GameObject, so .gameObject returns that same object.
		ScoreBoard scoreComp = (ScoreBoard) scoreBoard.gameObject.GetComponent(typeof(ScoreBoard));
		// Two two-second waits give four seconds between spawning and resuming the timer.
		yield return new UnityEngine.WaitForSeconds (2);
		yield return new UnityEngine.WaitForSeconds (2);
		// Resuming is the last step of every kickoff, tutorial steps included.
		scoreComp.ResumeTimer();
	}

    
    // Update is called once per frame
    public virtual void  Update ()
    {
        
    }
    
    /// <summary>
    /// Spawns one prefab for each non-zero digit in the formation grid and records every spawned
    /// object in spawnedObjects, so the next kickoff can destroy them. Row 0 is the first 13 characters and
    /// sits at startZ. Each later row is spaceZ closer to negative z. When createKicker is true,
    /// one extra object is placed at a fixed spot.
    /// </summary>
    public virtual void  InstantiateFormation(string formation, GameObject prefab, UnityScript.Lang.Array spawnedObjects, int numRows, int numPerRow, float startX, float startY, float startZ, float spaceX, float spaceZ, bool createKicker)
    {
		// Random.Range with ints excludes the maximum, giving 0, 1 or 2, and only 2 passes, so
		// about one call in three mirrors the layout. Each call rolls separately, so the enemies
		// and blockers of one kickoff can flip independently.
		bool mirrorFormation = Random.Range(0, 3) > 1;
		// The outer loop walks rows and the inner loop walks columns, matching the row-major order
		// of the string.
		for (int i = 0; i < numRows; i++)
		{
			for (int j = 0; j < numPerRow; j++)
			{
				// Mirroring changes which column is read, not where the object goes. With 13
				// columns, output column j = 0 reads column 12, so the grid flips left to right.
				int spotColumn = j;
				if (mirrorFormation)
				{
					spotColumn = numPerRow - 1 - spotColumn;
				}
				
				// 0 marks an empty spot; any higher digit produces one object.
				int spotDigit = GetPlayerInSpot(formation, i, spotColumn);
				if (spotDigit > 0)
				{
					GameObject spawned = (GameObject) Instantiate(prefab);
					float newX;
					// Position uses the output column j; for example, enemies at j = 3 get x =
					// -5.9 + 3 × 0.81 = -3.47.
					newX = startX + (j * spaceX);
					// Each axis is changed on a copy and written back, because Transform.position
					// returns a Vector3 struct by value.
					Vector3 posX = spawned.transform.position;
					posX.x = newX;
					spawned.transform.position = posX;
					float newY;
					// Every object in one grid shares the same height: 0.7 for both enemies and
					// blockers.
					newY = startY;
					Vector3 posY = spawned.transform.position;
					posY.y = newY;
					spawned.transform.position = posY;
					float newZ;
					// For example, blocker row 2 gives z = 1.3 - 2 × 1.6 = -1.9.
					newZ = startZ - (i * spaceZ);
					Vector3 posZ = spawned.transform.position;
					posZ.z = newZ;
					spawned.transform.position = posZ;
					// Only objects tagged "Enemy" get their motor set up. Blockers skip this block
					// but are still added to spawnedObjects.
					if ((spawned.tag == "Enemy"))
					{
						// Assumes an Enemy-tagged prefab carries an EnemyMotor component.
						EnemyMotor enemyComp = (EnemyMotor) spawned.GetComponent("EnemyMotor");
						// The digit becomes the delay in seconds, so a '4' spot waits 4 while a
						// '1' spot waits 1.
						enemyComp.delayInSeconds = spotDigit;
						enemyComp.isKicker = false;
						// Spots with digit 2 or more get leadSpotDistanceZ 0; digit-1 spots keep
						// whatever value the prefab holds.
						if (spotDigit > 1)
						{
							enemyComp.leadSpotDistanceZ = 0;
						}
					}
					// Every spawned object must be in spawnedObjects, since NewKickoff only destroys what
					// these arrays hold.
					spawnedObjects.push(spawned);		
				}
			}
		}
		// Only the enemy calls pass true, so each enemy formation adds exactly one kicker outside
		// the grid, whatever the string holds.
		if (createKicker)
		{
			// Built from the same prefab as the grid enemies but not checked for the Enemy tag, so
			// that prefab needs an EnemyMotor for the setup below.
			GameObject kicker = (GameObject) Instantiate(prefab);
			float kickerX;
			// x -1.05 is next to enemy column 6 (-5.9 + 6 × 0.81 = -1.04), the middle of the 13
			// columns.
			kickerX = -1.05f;
			Vector3 kickerPosX = kicker.transform.position;
			kickerPosX.x = kickerX;
			kicker.transform.position = kickerPosX;
			float kickerY;
			kickerY = startY;
			Vector3 kickerPosY = kicker.transform.position;
			kickerPosY.y = kickerY;
			kicker.transform.position = kickerPosY;
			float kickerZ;
			// z 3.5 places the kicker between the last enemy row at z 4 and the first blocker row
			// at z 1.3.
			kickerZ = 3.5f;
			Vector3 kickerPosZ = kicker.transform.position;
			kickerPosZ.z = kickerZ;
			kicker.transform.position = kickerPosZ;
			EnemyMotor kickerComp = (EnemyMotor) kicker.GetComponent("EnemyMotor");
			// A fixed 0.55-second delay, shorter than any grid enemy's whole-second delay of 1 or
			// more.
			kickerComp.delayInSeconds = 0.55f;
			kickerComp.leadSpotDistanceZ = 0;
			// isKicker is true only here; every grid enemy has it set to false.
			kickerComp.isKicker = true;
			// Pushed with the rest so the next NewKickoff removes it too.
			spawnedObjects.push(kicker);
		}
    }
    
    /// <summary>
    /// Returns the tutorial enemy grid for a step, using the same 6-by-13 layout as the regular
    /// stages.
    /// </summary>
    public virtual string GetEnemyTutorialFormation(int step)
    {
		// Steps past 3 reuse the last tutorial grid, so later tutorial kickoffs repeat step 3's
		// enemies.
		if (step > 3)
		{
			step = 3;
		}
		// UnityScript.Lang.Array keeps its elements as object, which is why the lookup below
		// coerces to string.
		UnityScript.Lang.Array formations = new UnityScript.Lang.Array();
		string f0;
		// Step 1: an all-zero grid, so InstantiateFormation produces only the kicker.
		f0 = string.Empty;
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		formations.push(f0);
		
		string f1;
		f1 = string.Empty;
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0000000000000";
		// Step 2: two enemies on the last row, at columns 1 and 11, with delays 4 and 5.
		f1 += "0400000000050";
		formations.push(f1);
		
		string f2;
		f2 = string.Empty;
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000000000000";
		// Step 3 and later: three enemies on the last row with delays 6, 4 and 6; NewKickoff also
		// starts spawning blockers at this step.
		f2 += "6400000000600";
		formations.push(f2);
		object formation;

		// The index is the step minus one, so step 1 maps to f0; NewKickoff only calls this with
		// introStep above 0.
		formation = formations[step-1];
		if (!(formation is string))
		{
			formation = Boo.Lang.Runtime.RuntimeServices.Coerce(formation, typeof(string));
		}

		return (string) formation;
    }

	/// <summary>
	/// Picks one of 123 hard-coded enemy grids, f0 to f122, for a stage and round, with a random
	/// shift.
	/// </summary>
	public virtual string GetEnemyFormation(int stageNum, int roundNum)
	{
		// The whole table is rebuilt on every call.
		UnityScript.Lang.Array formations = new UnityScript.Lang.Array();
		string f0;
		// Each grid is six appended rows of 13 digits, row 0 first. Row 0 sits at z 9 and the
		// sixth row at z 4, nearest the kicker.
		f0 = string.Empty;
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000000";
		f0 += "0000000000600";
		// The row nearest the kicker here has the digits 5, 4, 5, 6 and 4, giving five enemies
		// with those delays.
		f0 += "5400500064000";
		formations.push(f0);
		string f1;
		f1 = string.Empty;
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0000000000000";
		f1 += "0060000000700";
		f1 += "0500500050040";
		formations.push(f1);
		string f2;
		f2 = string.Empty;
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000000000000";
		f2 += "0000600006000";
		f2 += "5040000000404";
		formations.push(f2);
		string f3;
		f3 = string.Empty;
		f3 += "0000000000000";
		f3 += "0000000000000";
		f3 += "0000000000000";
		f3 += "0000000000000";
		f3 += "0000660700000";
		f3 += "5600000000550";
		formations.push(f3);
		string f4;
		f4 = string.Empty;
		f4 += "0000000000000";
		f4 += "0000000000000";
		f4 += "0000000000000";
		f4 += "0000000000000";
		f4 += "0000000000000";
		f4 += "4543000005205";
		formations.push(f4);
		string f5;
		f5 = string.Empty;
		f5 += "0000000000000";
		f5 += "0000000000000";
		f5 += "0000000000000";
		f5 += "0000000000000";
		f5 += "0600050000000";
		f5 += "0303400003030";
		formations.push(f5);
		string f6;
		f6 = string.Empty;
		f6 += "0000000000000";
		f6 += "0000000000000";
		f6 += "0000000000000";
		// Grids can place enemies in earlier rows too; this row-3 spot sits at z 6.
		f6 += "0040000000000";
		f6 += "0000033450400";
		f6 += "0000400000030";
		formations.push(f6);
		string f7;
		f7 = string.Empty;
		f7 += "0000000000000";
		f7 += "0000000000000";
		f7 += "0000000000000";
		f7 += "0000000000003";
		f7 += "3000030000000";
		f7 += "3300400000420";
		formations.push(f7);
		string f8;
		f8 = string.Empty;
		f8 += "0000000000000";
		f8 += "0000000000000";
		f8 += "0000000000000";
		f8 += "0000000004004";
		f8 += "0200020020000";
		f8 += "4100200000000";
		formations.push(f8);
		string f9;
		f9 = string.Empty;
		f9 += "0000000000000";
		f9 += "0000000000000";
		f9 += "0000000000000";
		f9 += "0000000000400";
		f9 += "0000202120000";
		f9 += "5010000000044";
		formations.push(f9);
		string f10;
		f10 = string.Empty;
		f10 += "0000000000000";
		f10 += "0000000000000";
		f10 += "0000000000000";
		f10 += "0000000000000";
		f10 += "3003200000000";
		// '1' digits give one-second delays and keep the prefab's leadSpotDistanceZ, unlike digits
		// 2 and up.
		f10 += "1101000020110";
		formations.push(f10);
		string f11;
		f11 = string.Empty;
		f11 += "0000000000000";
		f11 += "0000000000000";
		f11 += "0000000000000";
		f11 += "0000600000400";
		f11 += "0203020040000";
		f11 += "3300000000005";
		formations.push(f11);
		string f12;
		f12 = string.Empty;
		f12 += "0000000000000";
		f12 += "0000000000000";
		f12 += "0000000000000";
		f12 += "0000200000000";
		f12 += "0000000100000";
		// f12's last row has three enemies on the left and five on the right, with the middle five
		// spots empty. All have delay 1 except one with delay 2.
		f12 += "1110000021111";
		formations.push(f12);
		string f13;
		f13 = string.Empty;
		f13 += "0000000000000";
		f13 += "0000000000000";
		f13 += "0000000000000";
		f13 += "0000405600000";
		f13 += "0000000100000";
		f13 += "0056000002231";
		formations.push(f13);
		string f14;
		f14 = string.Empty;
		f14 += "0000000000000";
		f14 += "0000000000000";
		f14 += "0000100000000";
		f14 += "0000000200001";
		f14 += "0000000000000";
		f14 += "3330000010555";
		formations.push(f14);
		string f15;
		f15 = string.Empty;
		f15 += "0000000000000";
		f15 += "0000000000000";
		f15 += "0000000000000";
		f15 += "0000203410000";
		f15 += "0000000000000";
		f15 += "1010000001221";
		formations.push(f15);
		string f16;
		f16 = string.Empty;
		f16 += "0000000000000";
		f16 += "0000000000000";
		f16 += "0000003000000";
		f16 += "0000200000000";
		f16 += "0000000000000";
		f16 += "1111000001131";
		formations.push(f16);
		string f17;
		f17 = string.Empty;
		f17 += "0000000000000";
		f17 += "0000000000000";
		f17 += "0000000000000";
		f17 += "0000202200000";
		f17 += "0000000000000";
		f17 += "5550000012505";
		formations.push(f17);
		string f18;
		f18 = string.Empty;
		f18 += "0000000000000";
		f18 += "0000000000000";
		f18 += "0000000000000";
		f18 += "0000000000003";
		f18 += "0011000000000";
		f18 += "4101000002333";
		formations.push(f18);
		string f19;
		f19 = string.Empty;
		f19 += "0000000000000";
		f19 += "0000000000000";
		f19 += "0000000000000";
		f19 += "0000200000000";
		f19 += "0010000000210";
		f19 += "1101000002011";
		formations.push(f19);
		string f20;
		f20 = string.Empty;
		f20 += "0000000000000";
		f20 += "0000000000000";
		f20 += "0000000000000";
		f20 += "0000233000000";
		f20 += "0000000000000";
		f20 += "1110000011011";
		formations.push(f20);
		string f21;
		f21 = string.Empty;
		f21 += "0000000000000";
		f21 += "0000000000000";
		f21 += "0000000000000";
		f21 += "0000000000002";
		f21 += "0011000000000";
		f21 += "1101000002010";
		formations.push(f21);
		string f22;
		f22 = string.Empty;
		f22 += "0000000000000";
		f22 += "0000000000000";
		f22 += "0000000000000";
		f22 += "0000100000000";
		f22 += "0010000100210";
		f22 += "1101000002011";
		formations.push(f22);
		string f23;
		f23 = string.Empty;
		f23 += "0000000000000";
		f23 += "0000000000000";
		f23 += "0000000000000";
		f23 += "0000130000000";
		f23 += "0000000000004";
		f23 += "3330000010333";
		formations.push(f23);
		string f24;
		f24 = string.Empty;
		f24 += "0000000000000";
		// Row 1 entries sit at z 8, one step in front of the back row.
		f24 += "0000055000000";
		f24 += "0000000000000";
		f24 += "0000000000003";
		f24 += "0011000000000";
		f24 += "1101000012010";
		formations.push(f24);
		string f25;
		f25 = string.Empty;
		f25 += "0000000000000";
		f25 += "0000000000000";
		f25 += "0000000000000";
		f25 += "0000000100000";
		f25 += "0010000000210";
		f25 += "1101000002011";
		formations.push(f25);
		string f26;
		f26 = string.Empty;
		f26 += "0000000000000";
		f26 += "0000000000000";
		f26 += "0000000000000";
		f26 += "0000103000000";
		f26 += "0000000000000";
		f26 += "3330000011333";
		formations.push(f26);
		string f27;
		f27 = string.Empty;
		f27 += "0000000000000";
		f27 += "0000065000000";
		f27 += "0000000000000";
		f27 += "0000000000003";
		f27 += "0011001000000";
		f27 += "1101000012000";
		formations.push(f27);
		string f28;
		f28 = string.Empty;
		f28 += "0000000000000";
		f28 += "0000000000000";
		f28 += "0000000000000";
		f28 += "0000000000000";
		f28 += "0010000000210";
		f28 += "1101000002011";
		formations.push(f28);
		string f29;
		f29 = string.Empty;
		f29 += "0000000000000";
		f29 += "0000000000000";
		f29 += "0000000000000";
		f29 += "0000130000000";
		f29 += "0000000000000";
		f29 += "3330000011333";
		formations.push(f29);
		string f30;
		f30 = string.Empty;
		f30 += "0000000000000";
		f30 += "0000047000000";
		f30 += "0000000000000";
		f30 += "0000000000003";
		f30 += "0011000000000";
		f30 += "0001000021010";
		formations.push(f30);
		string f31;
		f31 = string.Empty;
		f31 += "0000000000000";
		f31 += "0000000000000";
		f31 += "0000000000000";
		f31 += "0000001100000";
		f31 += "0010000000200";
		f31 += "0101000020110";
		formations.push(f31);
		string f32;
		f32 = string.Empty;
		f32 += "0000000000000";
		f32 += "0000000000000";
		f32 += "0000000000000";
		f32 += "0000133100000";
		f32 += "0000000000000";
		f32 += "1110000011033";
		formations.push(f32);
		string f33;
		f33 = string.Empty;
		f33 += "0000000000000";
		f33 += "0000000000000";
		f33 += "0000000000000";
		f33 += "0000111100000";
		f33 += "0010000100000";
		f33 += "0001000002110";
		formations.push(f33);
		string f34;
		f34 = string.Empty;
		f34 += "0000000000000";
		f34 += "0000000000000";
		f34 += "0000100000000";
		f34 += "0000000000000";
		f34 += "0010000000210";
		f34 += "1101000012001";
		formations.push(f34);
		string f35;
		f35 = string.Empty;
		f35 += "0000000000000";
		f35 += "0000000000000";
		f35 += "0000000000000";
		f35 += "0000000000003";
		f35 += "0011000000000";
		f35 += "1101000002110";
		formations.push(f35);
		string f36;
		f36 = string.Empty;
		f36 += "0000000000000";
		f36 += "0000000000000";
		f36 += "0000000000000";
		f36 += "0000003300000";
		f36 += "0010000000210";
		f36 += "1101000002011";
		formations.push(f36);
		string f37;
		f37 = string.Empty;
		f37 += "0000000000000";
		f37 += "0000000000000";
		f37 += "0000000000000";
		f37 += "0000130000000";
		f37 += "0000000001000";
		f37 += "3330000011333";
		formations.push(f37);
		string f38;
		f38 = string.Empty;
		f38 += "0000000000000";
		f38 += "0000000000000";
		f38 += "0000001000000";
		f38 += "0000000000003";
		f38 += "0011000000000";
		f38 += "1101000002110";
		formations.push(f38);
		string f39;
		f39 = string.Empty;
		f39 += "0000000000000";
		f39 += "0000000000000";
		f39 += "0000000000000";
		f39 += "0000000000000";
		f39 += "0010000100010";
		f39 += "1101000002011";
		formations.push(f39);
		string f40;
		f40 = string.Empty;
		f40 += "0000000000000";
		f40 += "0000000001010";
		f40 += "0000500000000";
		f40 += "0000003000000";
		f40 += "0000000000000";
		f40 += "0110000110303";
		formations.push(f40);
		string f41;
		f41 = string.Empty;
		f41 += "0000000000000";
		f41 += "0000000000000";
		f41 += "0000000000000";
		f41 += "0000000000003";
		f41 += "0011000000000";
		f41 += "1101000002111";
		formations.push(f41);
		string f42;
		f42 = string.Empty;
		f42 += "0000000000000";
		f42 += "0000000000000";
		f42 += "0000000000000";
		f42 += "0010000000210";
		f42 += "0000000000000";
		f42 += "1101000002011";
		formations.push(f42);
		string f43;
		f43 = string.Empty;
		f43 += "0000000000000";
		f43 += "0000600000000";
		f43 += "0000000000000";
		f43 += "0000033000000";
		f43 += "0001000000000";
		f43 += "1110000010330";
		formations.push(f43);
		string f44;
		f44 = string.Empty;
		f44 += "0000000000000";
		f44 += "0000000000000";
		f44 += "0000000000000";
		f44 += "0000000000003";
		f44 += "0011000000000";
		f44 += "1101000002010";
		formations.push(f44);
		string f45;
		f45 = string.Empty;
		f45 += "0000000000000";
		f45 += "0000066000000";
		f45 += "0000000000000";
		f45 += "0000000000000";
		f45 += "0010000000210";
		f45 += "1101000002011";
		formations.push(f45);
		string f46;
		f46 = string.Empty;
		f46 += "0000000000000";
		f46 += "0000500000000";
		f46 += "0000000000000";
		f46 += "0000033000000";
		f46 += "0000000110000";
		f46 += "1010000000111";
		formations.push(f46);
		string f47;
		f47 = string.Empty;
		f47 += "0000000000000";
		f47 += "0000000000000";
		f47 += "0000000000000";
		f47 += "0000000000003";
		f47 += "0010000000001";
		f47 += "1101000002110";
		formations.push(f47);
		string f48;
		f48 = string.Empty;
		f48 += "0000000000000";
		f48 += "0000000000000";
		f48 += "0000400000000";
		f48 += "0000000000000";
		f48 += "0010000010010";
		f48 += "1101000002001";
		formations.push(f48);
		string f49;
		f49 = string.Empty;
		f49 += "0000000000000";
		f49 += "0000000000000";
		f49 += "0000400000000";
		f49 += "0000033000000";
		f49 += "0000000010000";
		f49 += "3330000000303";
		formations.push(f49);
		string f50;
		f50 = string.Empty;
		f50 += "0000000000000";
		f50 += "0000000000000";
		f50 += "0000000000000";
		f50 += "0000000000003";
		f50 += "0011000010000";
		f50 += "1101000002110";
		formations.push(f50);
		string f51;
		f51 = string.Empty;
		f51 += "0000000000000";
		f51 += "0000000000000";
		f51 += "0000000000000";
		f51 += "0000100022000";
		f51 += "0010000000210";
		f51 += "1120000000001";
		formations.push(f51);
		string f52;
		f52 = string.Empty;
		f52 += "0000000000000";
		f52 += "0000000000000";
		f52 += "0000000000000";
		f52 += "0000133322000";
		f52 += "0000000000000";
		f52 += "3330000001000";
		formations.push(f52);
		string f53;
		f53 = string.Empty;
		f53 += "0000000000000";
		f53 += "0000000000000";
		f53 += "0000000000000";
		f53 += "0000000000003";
		f53 += "0011000000010";
		f53 += "1101000000111";
		formations.push(f53);
		string f54;
		f54 = string.Empty;
		f54 += "0000000000000";
		f54 += "0000000000000";
		f54 += "0000000000000";
		f54 += "0000000000000";
		f54 += "0010000000210";
		f54 += "1101000002011";
		formations.push(f54);
		string f55;
		f55 = string.Empty;
		f55 += "0000000000000";
		f55 += "0000500000000";
		f55 += "0000000000000";
		f55 += "0000033000000";
		f55 += "0000000000000";
		f55 += "3030000001333";
		formations.push(f55);
		string f56;
		f56 = string.Empty;
		f56 += "0000000000000";
		f56 += "0000700000000";
		f56 += "0000001000000";
		f56 += "0000000000000";
		f56 += "0102000000000";
		f56 += "1010000002110";
		formations.push(f56);
		string f57;
		f57 = string.Empty;
		f57 += "0000000000000";
		f57 += "0000100000000";
		f57 += "0000000000000";
		f57 += "0000000110000";
		f57 += "0010000000010";
		f57 += "1101000000011";
		formations.push(f57);
		string f58;
		f58 = string.Empty;
		f58 += "0000000000000";
		f58 += "0000000000000";
		f58 += "0000600000000";
		f58 += "0000001100000";
		f58 += "0000000011000";
		f58 += "0110000000220";
		formations.push(f58);
		string f59;
		f59 = string.Empty;
		f59 += "0000000000000";
		f59 += "0000700000000";
		f59 += "0000000000000";
		f59 += "0000000000000";
		f59 += "0000000220000";
		f59 += "1210000000221";
		formations.push(f59);
		string f60;
		f60 = string.Empty;
		f60 += "0000000000000";
		f60 += "0000000000000";
		f60 += "0000000000000";
		f60 += "0000000000000";
		f60 += "0010000100010";
		f60 += "0001000002011";
		formations.push(f60);
		string f61;
		f61 = string.Empty;
		f61 += "0000000000000";
		f61 += "0000000001010";
		f61 += "0000000000000";
		f61 += "0000033000000";
		f61 += "0000000010000";
		f61 += "0110000000303";
		formations.push(f61);
		string f62;
		f62 = string.Empty;
		f62 += "0000000000000";
		f62 += "0000000000000";
		f62 += "0000000000000";
		f62 += "0000000000003";
		f62 += "0011000000000";
		f62 += "1101000002110";
		formations.push(f62);
		string f63;
		f63 = string.Empty;
		f63 += "0000000000000";
		f63 += "0000000000000";
		f63 += "0000000000000";
		f63 += "0040000000210";
		f63 += "0000000000000";
		f63 += "1101000002011";
		formations.push(f63);
		string f64;
		f64 = string.Empty;
		f64 += "0000000000000";
		f64 += "0000000000000";
		f64 += "0000000000000";
		f64 += "0000033000000";
		f64 += "0004000010000";
		f64 += "1110000000330";
		formations.push(f64);
		string f65;
		f65 = string.Empty;
		f65 += "0000000000000";
		f65 += "0000000000000";
		f65 += "0000000000000";
		f65 += "0000000000003";
		f65 += "0044000100000";
		f65 += "1101000002010";
		formations.push(f65);
		string f66;
		f66 = string.Empty;
		f66 += "0000000000000";
		f66 += "0000000000000";
		f66 += "0000000000000";
		f66 += "0000000000000";
		f66 += "0040000000210";
		f66 += "1101000002011";
		formations.push(f66);
		string f67;
		f67 = string.Empty;
		f67 += "0000000000000";
		f67 += "0000000000000";
		f67 += "0000000000000";
		f67 += "0000033000000";
		f67 += "0000000110000";
		f67 += "1040000000111";
		formations.push(f67);
		string f68;
		f68 = string.Empty;
		f68 += "0000000000000";
		f68 += "0000000000000";
		f68 += "0000000000000";
		f68 += "0000000000003";
		f68 += "0010000000001";
		f68 += "4101000002110";
		formations.push(f68);
		string f69;
		f69 = string.Empty;
		f69 += "0000000000000";
		f69 += "0000000000000";
		f69 += "0000100000000";
		f69 += "0000000000000";
		f69 += "0010000010040";
		f69 += "1101000002001";
		formations.push(f69);
		string f70;
		f70 = string.Empty;
		f70 += "0000000000000";
		f70 += "0000000000000";
		f70 += "0000100000000";
		f70 += "0000033100000";
		f70 += "0000000010000";
		f70 += "3330000000303";
		formations.push(f70);
		string f71;
		f71 = string.Empty;
		f71 += "0000000000000";
		f71 += "0000000000000";
		f71 += "0000000000000";
		f71 += "0000000100001";
		f71 += "0033000010000";
		f71 += "4401000002110";
		formations.push(f71);
		string f72;
		f72 = string.Empty;
		f72 += "0000000000000";
		f72 += "0000000000000";
		f72 += "0000100000000";
		f72 += "0000000000000";
		f72 += "0040000010210";
		f72 += "1120000002001";
		formations.push(f72);
		string f73;
		f73 = string.Empty;
		f73 += "0000000000000";
		f73 += "0000000000000";
		f73 += "0000100000000";
		f73 += "0000003000000";
		f73 += "0000000000000";
		f73 += "3330000001033";
		formations.push(f73);
		string f74;
		f74 = string.Empty;
		f74 += "0000000000000";
		f74 += "0000000000000";
		f74 += "0000000000000";
		f74 += "0000000000003";
		f74 += "0055000010000";
		f74 += "1101000000120";
		formations.push(f74);
		string f75;
		f75 = string.Empty;
		f75 += "0000000000000";
		f75 += "0000000000000";
		f75 += "0000000000000";
		f75 += "0000000000000";
		f75 += "0010000000510";
		f75 += "1101000002011";
		formations.push(f75);
		string f76;
		f76 = string.Empty;
		f76 += "0000000000000";
		f76 += "0000000000000";
		f76 += "0000100000000";
		f76 += "0000005100000";
		f76 += "0000000010000";
		f76 += "3030000000333";
		formations.push(f76);
		string f77;
		f77 = string.Empty;
		f77 += "0000000000000";
		f77 += "0000000000000";
		f77 += "0000101110000";
		f77 += "0000000000000";
		f77 += "0102000000000";
		f77 += "1010000002110";
		formations.push(f77);
		string f78;
		f78 = string.Empty;
		f78 += "0000000000000";
		f78 += "0000000000000";
		f78 += "0000000000000";
		f78 += "0000000000005";
		f78 += "0015000000000";
		f78 += "1101000002010";
		formations.push(f78);
		string f79;
		f79 = string.Empty;
		f79 += "0000000000000";
		f79 += "0000000000000";
		f79 += "0000000500000";
		f79 += "0000000000000";
		f79 += "0010000000210";
		f79 += "1101000002011";
		formations.push(f79);
		string f80;
		f80 = string.Empty;
		f80 += "0000000000000";
		f80 += "0000000000000";
		f80 += "0000000000000";
		f80 += "0000000000000";
		f80 += "0000000011004";
		f80 += "3330000000303";
		formations.push(f80);
		string f81;
		f81 = string.Empty;
		f81 += "0000000000000";
		f81 += "0000000000000";
		f81 += "0000000000000";
		f81 += "0000000000003";
		f81 += "0044000011000";
		f81 += "1101000000110";
		formations.push(f81);
		string f82;
		f82 = string.Empty;
		f82 += "0000000000000";
		f82 += "0000000000000";
		f82 += "0000000000000";
		f82 += "0000000000000";
		f82 += "0010000000210";
		f82 += "1101000002011";
		formations.push(f82);
		string f83;
		f83 = string.Empty;
		f83 += "0000000000000";
		f83 += "0000000000000";
		f83 += "0000000000000";
		f83 += "0000030220000";
		f83 += "0000000000000";
		f83 += "3330000000355";
		formations.push(f83);
		string f84;
		f84 = string.Empty;
		f84 += "0000000000000";
		f84 += "0000000000000";
		f84 += "0000000000000";
		f84 += "0000000112003";
		f84 += "0014000000000";
		f84 += "1101000000110";
		formations.push(f84);
		string f85;
		f85 = string.Empty;
		f85 += "0000000000000";
		f85 += "0000000000000";
		f85 += "0000000000000";
		f85 += "0000000000000";
		f85 += "0010000001210";
		f85 += "1301000000011";
		formations.push(f85);
		string f86;
		f86 = string.Empty;
		f86 += "0000000000000";
		f86 += "0000000000000";
		f86 += "0000000000000";
		f86 += "0000010011000";
		f86 += "0000000000000";
		f86 += "3330000000331";
		formations.push(f86);
		string f87;
		f87 = string.Empty;
		f87 += "0000000000000";
		f87 += "0000000000000";
		f87 += "0000000000000";
		f87 += "0000000010011";
		f87 += "0011000000000";
		f87 += "4401000000101";
		formations.push(f87);
		string f88;
		f88 = string.Empty;
		f88 += "0000000000000";
		f88 += "0000000000000";
		f88 += "0000000000000";
		f88 += "0000011111000";
		f88 += "0010000000200";
		f88 += "0101000000011";
		formations.push(f88);
		string f89;
		f89 = string.Empty;
		f89 += "0000000000000";
		f89 += "0000000000000";
		f89 += "0000000000000";
		f89 += "0000033011000";
		f89 += "0000000000000";
		f89 += "4410000000033";
		formations.push(f89);
		string f90;
		f90 = string.Empty;
		f90 += "0000000000000";
		f90 += "0000000000000";
		f90 += "0000000000000";
		f90 += "0000001100000";
		f90 += "0010000000000";
		f90 += "1200000002110";
		formations.push(f90);
		string f91;
		f91 = string.Empty;
		f91 += "0000000000000";
		f91 += "0000000000000";
		f91 += "0000000000000";
		f91 += "0000000000000";
		f91 += "0000000010210";
		f91 += "3100000002011";
		formations.push(f91);
		string f92;
		f92 = string.Empty;
		f92 += "0000000000000";
		// f92 stacks a 5 and a 6 in column 3 on rows 1 and 2, at z 8 and z 7.
		f92 += "0005000000000";
		f92 += "0006000000000";
		f92 += "0000000000003";
		f92 += "0010000000000";
		f92 += "4100000002410";
		formations.push(f92);
		string f93;
		f93 = string.Empty;
		f93 += "0000000000000";
		f93 += "0001000000000";
		f93 += "0000000000000";
		f93 += "0000011100000";
		f93 += "0010000000000";
		f93 += "3100000002110";
		formations.push(f93);
		string f94;
		f94 = string.Empty;
		f94 += "0000000000000";
		f94 += "0000000000000";
		f94 += "0022000000000";
		f94 += "0000001110000";
		f94 += "0500000000210";
		f94 += "1000000002000";
		formations.push(f94);
		string f95;
		f95 = string.Empty;
		f95 += "0000000000000";
		f95 += "0000000000000";
		f95 += "0000100000000";
		f95 += "0000001100000";
		f95 += "0011000000000";
		f95 += "1100000002130";
		formations.push(f95);
		string f96;
		f96 = string.Empty;
		f96 += "0000000000000";
		f96 += "0000000000000";
		f96 += "0001100000000";
		f96 += "0000001220000";
		f96 += "0010000001000";
		f96 += "3300000000010";
		formations.push(f96);
		string f97;
		f97 = string.Empty;
		f97 += "0000000000000";
		f97 += "0000000000000";
		f97 += "0001000000000";
		f97 += "0000001000000";
		f97 += "0010000010210";
		f97 += "1100000002001";
		formations.push(f97);
		string f98;
		f98 = string.Empty;
		f98 += "0000000000000";
		f98 += "0000000000000";
		f98 += "0000000000000";
		f98 += "0000001000003";
		f98 += "0010000000000";
		f98 += "3300000002110";
		formations.push(f98);
		string f99;
		f99 = string.Empty;
		f99 += "0000000000000";
		f99 += "0000000000000";
		f99 += "0000000000000";
		f99 += "0000100100000";
		f99 += "0010000000000";
		f99 += "1100000002140";
		formations.push(f99);
		string f100;
		f100 = string.Empty;
		f100 += "0000000000000";
		f100 += "0000000000000";
		f100 += "0000000000000";
		f100 += "0001001000000";
		f100 += "0010000010210";
		f100 += "1100000002001";
		formations.push(f100);
		string f101;
		f101 = string.Empty;
		f101 += "0000000000000";
		f101 += "0000100000000";
		f101 += "0000000000000";
		f101 += "0000000000003";
		f101 += "0011000010001";
		f101 += "1100000002110";
		formations.push(f101);
		string f102;
		f102 = string.Empty;
		f102 += "0000000000000";
		f102 += "0000100000000";
		f102 += "0000000000000";
		f102 += "0000000100000";
		f102 += "0040000000000";
		f102 += "1100000002440";
		formations.push(f102);
		string f103;
		f103 = string.Empty;
		f103 += "0000000000000";
		f103 += "0000000000000";
		f103 += "0000000000000";
		f103 += "0000001100000";
		f103 += "0000000000210";
		f103 += "1100000002001";
		formations.push(f103);
		string f104;
		f104 = string.Empty;
		f104 += "0000000000000";
		f104 += "0000000000000";
		f104 += "0000000000000";
		f104 += "0000002200000";
		f104 += "0010000000000";
		f104 += "1100000001111";
		formations.push(f104);
		string f105;
		f105 = string.Empty;
		f105 += "0000000000000";
		f105 += "0000100000000";
		f105 += "0000000000000";
		f105 += "0000000000003";
		f105 += "0010000000000";
		f105 += "1100000002404";
		formations.push(f105);
		string f106;
		f106 = string.Empty;
		f106 += "0000000000000";
		f106 += "0000000000000";
		f106 += "0000100000000";
		f106 += "0000001110000";
		f106 += "0010000000100";
		f106 += "0100000002011";
		formations.push(f106);
		string f107;
		f107 = string.Empty;
		f107 += "0000000000000";
		f107 += "0000000000000";
		f107 += "0000000000000";
		f107 += "0000033100000";
		f107 += "0000000000000";
		f107 += "1110000004033";
		formations.push(f107);
		string f108;
		f108 = string.Empty;
		f108 += "0000000000000";
		f108 += "0000000000000";
		f108 += "0000100000000";
		f108 += "0000000000000";
		f108 += "0010000111000";
		f108 += "1100000002110";
		formations.push(f108);
		string f109;
		f109 = string.Empty;
		f109 += "0000000000000";
		f109 += "0000000000000";
		f109 += "0000000000000";
		f109 += "0001000100000";
		f109 += "0010000000210";
		f109 += "1100000002001";
		formations.push(f109);
		string f110;
		f110 = string.Empty;
		f110 += "0000000000000";
		f110 += "0000000000000";
		f110 += "0000000000000";
		f110 += "0000100000003";
		f110 += "0011000000000";
		f110 += "1100000002110";
		formations.push(f110);
		string f111;
		f111 = string.Empty;
		f111 += "0000000000000";
		f111 += "0000000000000";
		f111 += "0000100000000";
		f111 += "0000000000000";
		f111 += "0010000000110";
		f111 += "1100000002011";
		formations.push(f111);
		string f112;
		f112 = string.Empty;
		f112 += "0000000000000";
		f112 += "0000000000000";
		f112 += "0000000000000";
		f112 += "0000030000000";
		f112 += "0000000011000";
		f112 += "4430000001113";
		formations.push(f112);
		string f113;
		f113 = string.Empty;
		f113 += "0000000000000";
		f113 += "0000000000000";
		f113 += "0001100000000";
		f113 += "0000000000001";
		f113 += "0010000000000";
		f113 += "1100000002110";
		formations.push(f113);
		string f114;
		f114 = string.Empty;
		f114 += "0000000000000";
		f114 += "0000000000000";
		f114 += "0000000000000";
		f114 += "0000001100000";
		f114 += "0010000000200";
		f114 += "1101000002011";
		formations.push(f114);
		string f115;
		f115 = string.Empty;
		f115 += "0000000000000";
		f115 += "0000000000000";
		f115 += "0000000000000";
		f115 += "0000111100000";
		f115 += "0000000000000";
		f115 += "1111000011101";
		formations.push(f115);
		string f116;
		f116 = string.Empty;
		f116 += "0000000000000";
		f116 += "0000000000000";
		f116 += "0000000000000";
		f116 += "0000001100000";
		f116 += "0000100000000";
		f116 += "1111000011111";
		formations.push(f116);
		string f117;
		f117 = string.Empty;
		f117 += "0000000000000";
		f117 += "0000000000000";
		f117 += "0000110000000";
		f117 += "0002001000000";
		f117 += "0010000000010";
		f117 += "0101000002011";
		formations.push(f117);
		string f118;
		f118 = string.Empty;
		f118 += "0000000000000";
		f118 += "0000000000000";
		f118 += "0001110000000";
		f118 += "0000002000000";
		f118 += "0010000200010";
		f118 += "0001000002011";
		formations.push(f118);
		string f119;
		f119 = string.Empty;
		f119 += "0000000000000";
		f119 += "0000000000000";
		f119 += "0000000000000";
		f119 += "0000001000000";
		f119 += "0010000000210";
		f119 += "1100000002011";
		formations.push(f119);
		string f120;
		f120 = string.Empty;
		f120 += "0000000000000";
		f120 += "0000000000000";
		f120 += "0000000000000";
		f120 += "0001111000000";
		f120 += "0010000000010";
		f120 += "1100000002011";
		formations.push(f120);
		string f121;
		f121 = string.Empty;
		f121 += "0000000000000";
		f121 += "0000000000000";
		f121 += "0000000000000";
		f121 += "1200001000000";
		f121 += "1010000000010";
		f121 += "1101000002001";
		formations.push(f121);
		string f122;
		f122 = string.Empty;
		f122 += "0000000000000";
		f122 += "0000040000000";
		f122 += "0000000000000";
		f122 += "0000001000000";
		f122 += "0010000100220";
		f122 += "1101000000011";
		formations.push(f122);
		// Random.Range(0, 4) returns 0 to 3, so each round can land on any of four consecutive
		// grids.
		int offset = Random.Range(0, 4);
		// Three grids per stage plus the shift. Stage 1 round 1 reads f0 to f3; stage 2 round 3
		// with offset 1 reads 3 + 2 + 1 = f6. The result has to stay within 0 to 122 to hit an
		// entry.
		int idx = (stageNum-1)*3 + (roundNum-1) + offset;
		// Stage 999 bypasses the formula and always gets f0, with no random shift.
		if (stageNum == 999)
		{
			idx = 0;
		}
		object formation;
		 
		formation = formations[idx];
		// Non-string elements are converted by the Boo runtime before the cast.
		if (!(formation is string))
		{
			formation = Boo.Lang.Runtime.RuntimeServices.Coerce(formation, typeof(string));
		}

		return (string) formation;
	}
	
	/// <summary>
	/// Returns the 3-by-13 blocker grid for a stage from 23 layouts, f0 to f22.
	/// </summary>
	public virtual string GetBlockerFormation(int stageNum)
	{
		// Rebuilt on every call, like the enemy table.
		UnityScript.Lang.Array formations = new UnityScript.Lang.Array();
		string f0;
		f0 = string.Empty;
		// Row 0, at z 1.3, is the front line. Every layout here uses only 0 and 1, since beyond
		// being non-zero a digit only matters for objects tagged Enemy.
		f0 += "1100111110001";
		f0 += "0000101010000";
		// The third row, at z -1.9, is empty in every layout except f14.
		f0 += "0000000000000";
		formations.push(f0);
		string f1;
		f1 = string.Empty;
		f1 += "1100111110001";
		f1 += "0000101010000";
		f1 += "0000000000000";
		formations.push(f1);
		string f2;
		f2 = string.Empty;
		f2 += "1100111110001";
		f2 += "0000101010000";
		f2 += "0000000000000";
		formations.push(f2);
		string f3;
		f3 = string.Empty;
		f3 += "1100111110001";
		f3 += "0000110010000";
		f3 += "0000000000000";
		formations.push(f3);
		string f4;
		f4 = string.Empty;
		f4 += "1100111110001";
		f4 += "0011100000000";
		f4 += "0000000000000";
		formations.push(f4);
		string f5;
		f5 = string.Empty;
		f5 += "1100111110001";
		f5 += "0000101010000";
		f5 += "0000000000000";
		formations.push(f5);
		string f6;
		f6 = string.Empty;
		// f6 keeps all ten of its blockers on the front row.
		f6 += "1100111110111";
		f6 += "0000000000000";
		f6 += "0000000000000";
		formations.push(f6);
		string f7;
		f7 = string.Empty;
		f7 += "1110111110001";
		f7 += "0000101000000";
		f7 += "0000000000000";
		formations.push(f7);
		string f8;
		f8 = string.Empty;
		f8 += "1110111110001";
		f8 += "0000101000000";
		f8 += "0000000000000";
		formations.push(f8);
		string f9;
		f9 = string.Empty;
		f9 += "1100111110001";
		f9 += "0000101010000";
		f9 += "0000000000000";
		formations.push(f9);
		string f10;
		f10 = string.Empty;
		f10 += "1111111100000";
		f10 += "0000101010000";
		f10 += "0000000000000";
		formations.push(f10);
		string f11;
		f11 = string.Empty;
		f11 += "1100111110001";
		f11 += "0000101010000";
		f11 += "0000000000000";
		formations.push(f11);
		string f12;
		f12 = string.Empty;
		f12 += "1100111110001";
		f12 += "0000101010000";
		f12 += "0000000000000";
		formations.push(f12);
		string f13;
		f13 = string.Empty;
		f13 += "1111111111001";
		f13 += "0000000000000";
		f13 += "0000000000000";
		formations.push(f13);
		string f14;
		f14 = string.Empty;
		// f14 thins the front row to four blockers at the edges and fills the third row instead.
		f14 += "1100000000011";
		f14 += "0000101010000";
		f14 += "0011001001000";
		formations.push(f14);
		string f15;
		f15 = string.Empty;
		f15 += "1100111110001";
		f15 += "0000110010000";
		f15 += "0000000000000";
		formations.push(f15);
		string f16;
		f16 = string.Empty;
		f16 += "1100111110001";
		f16 += "0000101010000";
		f16 += "0000000000000";
		formations.push(f16);
		string f17;
		f17 = string.Empty;
		f17 += "1110111110001";
		f17 += "0000101000000";
		f17 += "0000000000000";
		formations.push(f17);
		string f18;
		f18 = string.Empty;
		f18 += "1100111110001";
		f18 += "0000101010000";
		f18 += "0000000000000";
		formations.push(f18);
		string f19;
		f19 = string.Empty;
		f19 += "1100111110001";
		f19 += "0000101010000";
		f19 += "0000000000000";
		formations.push(f19);
		string f20;
		f20 = string.Empty;
		f20 += "1110101110001";
		f20 += "0000101010000";
		f20 += "0000000000000";
		formations.push(f20);
		string f21;
		f21 = string.Empty;
		f21 += "1100111110001";
		f21 += "0000100110000";
		f21 += "0000000000000";
		formations.push(f21);
		string f22;
		f22 = string.Empty;
		f22 += "1000111110011";
		f22 += "0000101010000";
		f22 += "0000000000000";
		formations.push(f22);
		
		// Stage n uses layout n - 1.
		int idx = stageNum-1;
		// Out-of-range stages fall back to f0. These include tutorial stage 0 (index -1) and any
		// stage past 23.
		if (idx >= formations.length || idx < 0)
		{
			idx = 0;
		}
		object formation;
		 
		// Elements come back as object and are coerced to string below if needed.
		formation = formations[idx];
		if (!(formation is string))
		{
			formation = Boo.Lang.Runtime.RuntimeServices.Coerce(formation, typeof(string));
		}

		return (string) formation;

	}
    
    /// <summary>
    /// Returns the digit at a grid spot as an int; for example, '5' gives 5.
    /// </summary>
    public virtual int GetPlayerInSpot(string formation, int row, int pos)
    {
		// The row stride is fixed at 13, so row 5, column 2 reads index 2 + 5 × 13 = 67.
		int spotIndex = pos + (row * BLOCKER_NUM_PER_ROW);
		// Convert.ToInt32 on a char gives its character code, and subtracting 48, the code of '0',
		// maps '0' to '9' onto 0 to 9. The string must hold at least numRows × 13 characters.
		return System.Convert.ToInt32(formation[spotIndex]) - 48;
    }
}
