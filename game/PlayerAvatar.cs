/*
 * Drives the kick returner. Start derives movement and tackle-breaking values from skill ratings
 * and stage progress, and NewHitPoint queues tapped ground points. Update steers the rigid body
 * toward the first unreached point or, with none left, auto-runs along +z. Enemy collisions either
 * break the tackle, slowing the runner for a recovery time, or end the run. Trigger handlers
 * report the ball, stars, yard lines and end zone to GameController. All handlers check isDead
 * first and do nothing once it is set.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAvatar : MonoBehaviour{
	
	public GameObject ballModel;
	
	public bool isDead; 
	public float timeDead;
	
	public bool isInEndzone;		
	
	public Material[] uniformMaterials;
	
	private float startSpeed; 
	private float autoRunSpeed; 
	private float maxDistanceBonus; 
	private float breakTackleSpeed;
	
	public bool isInSprint; 
	
	public GameObject highlight;	
	
	private bool startedRunning;
	
	private bool isIdle; 
	
	/// <summary>
	/// Counts down in seconds after a broken tackle; while it is positive, movement is slowed.
	/// </summary>
	private float brokeTackleTimer;
	/// <summary>
	/// Static, so it is shared by all instances and recomputed by each Start.
	/// </summary>
	[System.NonSerialized]
	public static float brokenTackleRecoveryTime;
	
	public bool hasBall;
	
	private Quaternion rotationWhenKilled;
	private Animation avatarAnim;
	/// <summary>
	/// Queue of tapped ground points, oldest first; Update consumes it from the front.
	/// </summary>
	private UnityScript.Lang.Array wayPoints;
	private bool autoRunning;
		
	private GameObject kickoffManager;
	private GameController gameController;
	
	/// <summary>
	/// Last yard line crossed, used by HitYardLineTrigger to tell direction.
	/// </summary>
	public int distance;
	private GameVars gameVars;
	private float skillsStrength;
	private float skillsAgility;
	private float skillsSpeed; 
	private float skillsTechnique; 
	private float skillsSize; 
	

	[System.NonSerialized]
	private static float START_SPEED_INITIAL_VALUE = 0.25F;
	[System.NonSerialized]
	private static float AUTO_RUN_SPEED_INITIAL_VALUE = 1.15F;
	[System.NonSerialized]
	private static float MAX_DISTANCE_BONUS_INITIAL_VALUE = 3.7F;
	[System.NonSerialized]
	private static float BREAK_TACKLE_SPEED_INITIAL_VALUE = 0.65F;
	[System.NonSerialized]
	private static float BREAK_TACKLE_SPEED_ROUND_MULTIPLIER = 0.25F;	
	private Rigidbody rigB;
	
	public virtual void  Start (){

		gameVars = GameObject.Find("GameVars").GetComponent(typeof(GameVars)) as GameVars;
		rigB = gameObject.GetComponent<Rigidbody>();
		
		isDead = false;
		timeDead = 0;
		
		isInEndzone = false;
		startedRunning = false;
		
		hasBall = false;
		
		distance = 0;
		
		brokeTackleTimer = 0;
			
		avatarAnim = gameObject.GetComponent (typeof(Animation)) as Animation;

		isIdle = true;
		avatarAnim.CrossFade("playerIdle");
		
		wayPoints = new UnityScript.Lang.Array();
		
		
		int currentStageNum = gameVars.currentStage.num;
		
		if (gameVars.currentStage.isDummy == true)
		{
			currentStageNum = 1; // yep this is set to one, becuase thats what were testing.
		}
		

		float numStages = gameVars.numStages;
		// numStages is a float, so the division is fractional: stage 5 of 10 gives 0.5 × 7 = 3.5.
		float stageProgress = (currentStageNum/numStages)*7;
					
		gameController = GameObject.Find("GameController").GetComponent(typeof(GameController)) as GameController;	

		skillsStrength = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_STRENGTH]);			
		skillsAgility = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_AGILITY]);			
		skillsSpeed = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_SPEED]);			
		skillsTechnique = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_TECHNIQUE]);			
		skillsSize = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_SIZE]);			
		
		// Example with agility 9 and speed 11: startSpeed = 0.35, autoRunSpeed = 1.25,
		// maxDistanceBonus ≈ 3.783.
		startSpeed = START_SPEED_INITIAL_VALUE + skillsAgility / 90;								
		autoRunSpeed = AUTO_RUN_SPEED_INITIAL_VALUE + (skillsSpeed - 1) / 100;			
		maxDistanceBonus = MAX_DISTANCE_BONUS_INITIAL_VALUE + (skillsSpeed - 1) / 120;		
		// At stage 5 of 10 with strength 20: 0.65 + 0.875 − 0.2 = 1.325, so later stages need
		// faster hits and strength lowers the bar. For the next line, agility 21 at the same stage
		// gives 0.7 × (1 − 21/105) = 0.56 s.
		breakTackleSpeed = BREAK_TACKLE_SPEED_INITIAL_VALUE + BREAK_TACKLE_SPEED_ROUND_MULTIPLIER * stageProgress - skillsStrength / 100;		
        // Keep the recovery time pretty static up through 50 but then get better.
        brokenTackleRecoveryTime = 0.7f * (1 - skillsAgility / (5f + 200f * (currentStageNum/numStages)));				

		
		// The ball stays hidden until OnTriggerEnter picks it up.
		ballModel.GetComponent<Renderer>().enabled = false;
		
		if (gameVars.currentReturner != null)
		{
			
			int skin = gameVars.currentUniform;
			
			// Returner id 3 uses materials offset by 9, so uniformMaterials must hold at least
			// currentUniform + 10 entries for it.
			if(gameVars.currentReturner.id == 3) 
			skin += 9;
						
			Transform skinTr = gameObject.transform.Find("PlayerModel").Find("Cube");					
			SkinnedMeshRenderer skinMesh = skinTr.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			
			skinMesh.material =  uniformMaterials[skin];
		}
		
	}
	
	
	public virtual void  Update (){
		
		// The rotation is reset every frame. The runner faces a target only on frames where LookAt
		// runs, and the dead branch restores the tackle pose.
		rigB.transform.rotation = Quaternion.identity;
		 
		// The timer may dip slightly below zero; every check uses > 0.
		if (brokeTackleTimer > 0.0f)
		brokeTackleTimer -= Time.deltaTime;	
		
		isInSprint = false;
		
		if(isDead)
		{
			rigB.velocity = new Vector3(0, 0, 0);
			rigB.transform.rotation = rotationWhenKilled;
			
			timeDead += Time.deltaTime;
		}
		
		else if(isInEndzone)
		rigB.velocity = new Vector3(0, 0, 0);
						
		else
		{		
			bool hasTarget = false;
			
			Vector3 newVelocity = new Vector3();
			Vector3 startPoint = new Vector3();
			
			float totalDifference = 0;
		
			for (int i = 0; i<wayPoints.length; i++)
			{
				Vector3 wayPoint = (Vector3)wayPoints[i]+new Vector3(0, 0, 0);
				
				Vector3 position = gameObject.transform.position;
				
				// The distance is Manhattan distance in the x–z plane; height is ignored.
				float difference = (Mathf.Abs(wayPoint.x - position.x) + Mathf.Abs(wayPoint.z - position.z));
				// This sums every point the loop visits, including those after the target, so a
				// longer queued path raises the run speed computed below.
				totalDifference += difference;
				
				Vector3 velocity = ((new Vector3(wayPoint.x, gameObject.transform.position.y, wayPoint.z))-position).normalized;
				
				
				if(hasTarget == false)
				{
					// With skillsSpeed 6 this gives 0.35 + 0.2 = 0.55.
					float pointReachTolerance = 0.35f + (skillsSpeed / 30f);
					// A point within tolerance is dropped only when at least two points follow it,
					// so this branch never drops the last two points. i-- keeps the loop from
					// skipping the point that moves into this slot.
					if( (difference < pointReachTolerance) && (i+2 < wayPoints.length))				
					{
						wayPoints.splice(i, 1);
						// The next waypoint has moved into this index, so it is checked next.
						i--;
					}
					else
					{
						// A point within 0.2 is removed but still steers this frame.
						if(difference < 0.2f)
						wayPoints.splice(i, 1);
						
						hasTarget = true;
						
						newVelocity = velocity * startSpeed;
						startPoint = new Vector3(wayPoint.x, position.y, wayPoint.z);					
					}
				}
			}	
			
			
		
			// With no target, the runner either auto-runs straight along +z or stands still.
			if( (hasTarget == false) && (startedRunning == true))
			{		
				if (autoRunning == true)
				{
					isInSprint = true;
					
					float autoRunSpeedHere = autoRunSpeed;
					
					if(brokeTackleTimer > 0)
					{
						// With autoRunSpeed 1.25, the run slows to about 0.156 while the timer is
						// above 1.15 and to 0.3125 for the rest of recovery.
						if (brokeTackleTimer > 1.15f)
						{
							autoRunSpeedHere = autoRunSpeedHere/8f;
						}
						else
						{
							autoRunSpeedHere = autoRunSpeedHere/4f;
						}
					}
					
					rigB.velocity =  new Vector3(0, 0, autoRunSpeedHere);
				}
				else
				{
					rigB.velocity = new Vector3(0, 0, 0);
				}
			}
			
			else if((startedRunning == true) && (hasTarget == true))
			{			
				float speed;
			
				if (brokeTackleTimer > 0.0f)
				{					
					speed = 0.30f;
				}
				else
				{
					
					// With a total of 20 and skillsSpeed 10: 20.1 / 40 + 1 ≈ 1.50. The result is
					// capped at maxDistanceBonus and, while auto-running, raised to at least 95%
					// of it.
					speed = (totalDifference + skillsSpeed / 100f ) / 40f + 1f;		
					
					if (autoRunning == true)
					{
						if(speed < maxDistanceBonus * 0.95f)
						speed = maxDistanceBonus * 0.95f;
					}
					
					if (speed > maxDistanceBonus)
					speed = maxDistanceBonus;
				}
		
				// The running animation plays at half the speed multiplier.
				avatarAnim["playerRunning"].speed = speed / 2;
			
				// newVelocity is the unit direction times startSpeed, so the final speed is
				// startSpeed × speed.
				rigB.velocity = newVelocity * speed;
 				rigB.transform.LookAt(startPoint);				
			}	
		}
	}
	
	/// <summary>
	/// Taps are ignored once tackled. Any tap cancels auto-run, and the first tap switches the
	/// runner from idle to running.
	/// </summary>
	public virtual void  NewHitPoint ( Vector3 hitPoint  ){
		if (isDead == false)
		{		
			autoRunning = false;
			
			if(startedRunning == false)
			{
				startedRunning = true;
				avatarAnim.CrossFade("playerRunning");
			}
			
			wayPoints.push(hitPoint);
		}
	}
	
	public virtual void  AutoRun (){
		autoRunning = true;
	}
	
	public virtual void  OnCollisionEnter ( Collision  theObject  ){
		
		if (isDead == false)
		{			
					
			if(theObject.gameObject.tag == ("Enemy"))
			{
							
				// Enemy contact matters only while carrying the ball.
				if (hasBall)
				{
					
					// Speed is measured as |vx| + |vz|, consistent with the waypoint distances.
					float speed = Mathf.Abs(rigB.velocity.x) + Mathf.Abs(rigB.velocity.z);
					
					float breakThreshold = breakTackleSpeed;
					
					// rand is 1..100. For 90–100 the threshold is 0, so any moving contact breaks
					// the tackle. 80–89 scale it by 0.4, 70–79 by 0.6, 60–69 by 0.8 and 40–59 by
					// 1.5; 1–39 keep it unchanged.
					int rand = Random.Range(1, 101);
					
					if(rand >= 90)
					breakThreshold = 0;
					else if(rand >= 80) 
					breakThreshold *= 0.4f;
					else if(rand >= 70) 
					breakThreshold *= 0.6f;
					else if(rand >= 60) 
					breakThreshold *= 0.8f;					
					else if(rand >= 40) 
					breakThreshold *= 1.5f;
					
										
					if(speed > breakThreshold) 						
					{
											
						gameController.BrokeTackleWithEnemy();
						
						brokeTackleTimer = brokenTackleRecoveryTime;
						
						
						// Integer Range(0, 3) gives 0, 1 or 2, picking one of three break moves
						// with a matching voice-over.
						int attack = UnityEngine.Random.Range(0,3);
						
						if(attack == 0)
						{
							avatarAnim.CrossFade("playerStiffArm");
							GameObject.Find("VoiceOvers").SendMessage("Play_BreaksATackle");
						}
						else if(attack == 1)
						{
							avatarAnim.CrossFade("playerSpin");
							GameObject.Find("VoiceOvers").SendMessage("Play_Spins");
						}
						else if(attack == 2)
						{
							GameObject.Find("VoiceOvers").SendMessage("Play_ShedsATackle");	
							avatarAnim.CrossFade("playerJump");
						}
						else
						{
							avatarAnim.CrossFade("playerJump");
						}
						
						// Running resumes once the break-move animation finishes.
						avatarAnim.PlayQueued("playerRunning", QueueMode.CompleteOthers);
						
					} 
					else 
					{						
						Transform player = gameObject.transform.Find("PlayerModel");
						
						avatarAnim.CrossFade("playerTackled");
						
						// Freezes the runner, turns its collider into a trigger and disables
						// gravity, then lets GameController handle the outcome using the yard line
						// reached.
						isDead = true;
						rigB.velocity = new Vector3(0, 0, 0);
						
						rotationWhenKilled = rigB.transform.rotation;
					
					
						SphereCollider col = gameObject.GetComponent(typeof(SphereCollider)) as SphereCollider;
						col.isTrigger = true;
						
						Rigidbody rig = gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
						rig.useGravity = false;
						
						if (gameVars.currentStage.num == 0 && gameVars.introStep == 1)
						{
							gameVars.currentMessage = 5;	
						}
						
						
						StartCoroutine ( gameController.CollisionWithEnemy(distance) );
					}
				}
			}
		}
	}
	
	public virtual void HitEndZoneTrigger (){
				
		if (isDead == false)
		{
			
			// The isInEndzone check stops repeated end-zone triggers from re-running the
			// touchdown.
			if (hasBall && !isInEndzone)
			{
				isInEndzone = true;
				
				Rigidbody rig = gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
				rig.useGravity = false;
				
				rigB.velocity = new Vector3(0, 0, 0);
				
				// Integer Range(1, 3) gives 1 or 2, choosing one of the two celebrations.
				int celebration = Random.Range(1, 3);
					
				if(celebration == 1)
				{
					avatarAnim.CrossFade("playerTouchdown01");
				}
				else if(celebration == 2)
				{
					avatarAnim.CrossFade("playerTouchdown02");
				}
				
				if(hasBall)
				{
					if (gameVars.currentStage.num == 0 && gameVars.introStep > 0)
					gameVars.currentMessage = 4;				
					
					if (gameVars.currentStage.num == 0 && gameVars.introStep == 3)
					gameVars.currentMessage = 8;			
				}
				
				StartCoroutine ( gameController.CollisionWithTouchdown() );
			}
		}
	}
	
	public virtual void HitYardLineTrigger ( int yardLine  ){
		
		if (isDead == false)
		{
			
			if(yardLine == 20) 
			{
				if(distance < 20) 
				gameController.Crossed20(hasBall); 
				else gameController.Crossed15(hasBall); 
			}			
			else if(yardLine == 30) 
			{
				if(distance < 30) 
				gameController.Crossed30(hasBall);
			}			
			else if(yardLine == 50) 
			{
				if(distance < 50) 
				gameController.Crossed50(hasBall); 
				else gameController.Crossed20(hasBall); 
			}			
			else if(yardLine == 80) 
			{
				if (hasBall == false)
				{
					if((gameVars.introStep != 0) || (gameVars.currentStage.num > 0))
					autoRunning = false;				
				}
						
				if(distance < 80)
				gameController.Crossed80(hasBall);
			}			
			else if(yardLine == 100) 
			{
				gameController.Crossed100(hasBall);
				autoRunning = false;
			}
			
			distance = yardLine;	
		}	
	}
	
	public virtual void  OnTriggerEnter ( Collider  theObject  ){
		
		if (isDead == false)
		{
		
			if(theObject.gameObject.tag == ("Ball"))
			{
			
				// Only the first ball contact counts. It notifies GameController, grows the
				// highlight to 0.22 over 0.25 s, and shows the ball model.
				if (hasBall == false)
				{
					StartCoroutine ( gameController.GotBall(theObject.gameObject) );
					
					hasBall = true;
					highlight.SetActive(true);
					
					iTween.ScaleTo(highlight, iTween.Hash(
							"x", (0.22f),
							"z", (0.22f), 
							"loopType", "none",
							"easeType", "easeInOutQuad", 
							"time", (0.25f)
							  ));
					
					
					ballModel.GetComponent<Renderer>().enabled = true;
						
					if ( (gameVars.currentStage.num == 0) && (gameVars.introStep == 1))
					gameVars.currentMessage = 3;	
				}
					
			}
			else if(theObject.gameObject.tag == ("FieldStarTrigger"))
			{		
				// The star's trigger collider sits on a child object, so FieldStar is read from
				// its parent.
				FieldStar fieldStar = theObject.gameObject.transform.parent.GetComponent(typeof(FieldStar)) as FieldStar;		
				fieldStar.HitByReturner(hasBall);
			}
		}
	}
	
}
