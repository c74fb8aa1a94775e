/*
 * Drives one opposing runner. Start scales its speeds, fall chances and body size from the current
 * stage's position among all stages, and skins it with the round's uniform. After delayInSeconds,
 * each Update picks a target, which is the avatar carrying the ball, or else the ball or a fixed
 * point. It chooses a heading from distance thresholds and a lead offset, then matches the
 * run-animation speed to that movement. Avatar or blocker collisions set a new speed and may call
 * Fall, which stops all later movement; touching the ball after four seconds destroys it and
 * starts the controller's onside recovery.
 */
using UnityEngine;

[System.Serializable]
public class EnemyMotor : MonoBehaviour {
	
	public Rigidbody rigidBody;
	
	GameObject playerAvatar;
	float accelerateSpeed;
	
	float maxSpeed;

	public float delayInSeconds;

	public bool isKicker;

	/// <summary>
	/// Offsets added to the target's position to form a lead point ahead of it.
	/// </summary>
	public int leadSpotDistanceZ;
	public int leadSpotDistanceX;
	
	
	float currentSpeed;
	
	Quaternion previousRotation;
	
	float boostTimer;
	float timeAlive;

	/// <summary>
	/// Maximum speed is 2 + 0.15 * roundMultiplier, and acceleration is 0.11 + 0.1 *
	/// roundMultiplier.
	/// </summary>
	static float MAX_SPEED_INITIAL_VALUE = 2;
	static float MAX_SPEED_ROUND_MULTIPLIER = 0.15f;
	
	static float ACCELERATE_SPEED_INITIAL_VALUE = 0.11f;
	static float ACCELERATE_SPEED_ROUND_MULTIPLIER = 0.1f;

	static float BLOCKED_SPEED_ROUND_MULTIPLIER = 0.35f;

	public Material[] uniformMaterials;

	GameObject ball;
	GameController gameController;
	GameVars gameVars;

	float initialBlockedSpeed;
	float calculatedBlockedSpeed;
	float skillsBlockerStrength;

	float tacklingFallingChance;
	float blockingFallingChance;

	Animation enemyAnimation;
	bool startedRunning;
	bool hitPlayer;
	bool fell;

	public virtual void Start () {
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));

		// Random.Range on ints excludes the upper bound, so rolls 5 to 9 pass. About half of the
		// runners get a Z lead of 2, replacing the inspector value.
		if(Random.Range(0,10) > 4)
			leadSpotDistanceZ = 2;

		currentSpeed = 0;
		timeAlive = 0;
		hitPlayer = false;

		playerAvatar = GameObject.Find("PlayerAvatar(Clone)");
		ball = GameObject.Find("Ball(Clone)");

		gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));


		
		enemyAnimation =(Animation) gameObject.GetComponent (typeof(Animation));

		// Dummy stages are scaled as stage 1.
		float currentStageNum = gameVars.currentStage.num;
		if(gameVars.currentStage.isDummy)
			currentStageNum = 1;

		float totalStages = gameVars.numStages;
		// Ranges from 7/numStages up to 7 on the last stage; for example, stage 5 of 10 gives 3.5.
		float roundMultiplier = (currentStageNum/totalStages)*7;

		initialBlockedSpeed = roundMultiplier * BLOCKED_SPEED_ROUND_MULTIPLIER;
		if(isKicker)
			initialBlockedSpeed *= 0.5f;

		skillsBlockerStrength = System.Convert.ToSingle(gameVars.skillsBlockers[Equipment.TYPE_STRENGTH]);
		float skillsBlockerSize = System.Convert.ToSingle(gameVars.skillsBlockers[Equipment.TYPE_SIZE]);
		// For example, 3.5 * 0.35 = 1.225, minus a blocker strength of 5 / 10 gives 0.725. A
		// negative result is floored to 0.001.
		calculatedBlockedSpeed = initialBlockedSpeed - (skillsBlockerStrength/10);
		if(calculatedBlockedSpeed < 0)
			calculatedBlockedSpeed = 0.001f;

		accelerateSpeed = ACCELERATE_SPEED_INITIAL_VALUE + ACCELERATE_SPEED_ROUND_MULTIPLIER*roundMultiplier;
		if(isKicker)
			accelerateSpeed *= 0.5f;

		maxSpeed = MAX_SPEED_INITIAL_VALUE + MAX_SPEED_ROUND_MULTIPLIER*roundMultiplier;
		if(isKicker)
			maxSpeed *= 0.5f;

		float skillsPlayerStrength = System.Convert.ToSingle(gameVars.skillsReturner[Equipment.TYPE_STRENGTH]);
		// For example, returner strength 10 at roundMultiplier 3.5 gives 20 + 40 - 7 = 53, so 52
		// of the 100 rolls in OnCollisionEnter cause a fall. A kicker at 100 falls on every roll
		// except 100.
		tacklingFallingChance = (skillsPlayerStrength*2 + 40 - roundMultiplier*2);
		if(isKicker)
			tacklingFallingChance = 100;

		blockingFallingChance = (skillsBlockerStrength+2 + skillsBlockerSize/10 - roundMultiplier*2);
		if(isKicker)
			blockingFallingChance *= 2;

		// Capping at 15 stops size growth beyond stage 15; stage 5 of 10 gives 0.8 + 0.5 / 2.5 =
		// 1.0.
		float cappedStageNum = currentStageNum;
		if(cappedStageNum > 15)
			cappedStageNum = 15;

		float sizeMultiplier = 0.8f + cappedStageNum/totalStages/2.5f;
		if(isKicker)
			sizeMultiplier *= 0.85f;

		// Only x and z are scaled; height stays unchanged.
		Vector3 scale = gameObject.transform.localScale;
		scale.z *= sizeMultiplier;
		gameObject.transform.localScale = scale;
		scale = gameObject.transform.localScale;
		scale.x *= sizeMultiplier;
		gameObject.transform.localScale = scale;

		Transform modelToChange = gameObject.transform.Find("PlayerModel").Find("Cube");
		SkinnedMeshRenderer thisRenderer = (SkinnedMeshRenderer)modelToChange.GetComponent(typeof(SkinnedMeshRenderer));

		// currentRound is 1-based, and the stage's entry for that round is converted to an index
		// into uniformMaterials.
		thisRenderer.material = uniformMaterials[System.Convert.ToInt32(gameVars.currentStage.enemyMaterials[gameVars.currentStage.currentRound-1])];

		// Freezes the run animation until Update starts running.
		enemyAnimation["playerRunningWithoutBall"].speed = 0;
	}



	public virtual void Update () {

		timeAlive += Time.deltaTime;
		// timeAlive counts the delay too, so every later timing check includes it.
		if(timeAlive < delayInSeconds) {
			rigidBody.transform.rotation = new Quaternion(0, 180, 0, 0);

			return;
		}

		else if(fell)
			return;

		else if (!startedRunning) {
			enemyAnimation.CrossFade("playerRunningWithoutBall");
			startedRunning = true;
			currentSpeed = 0.25f;
		}
		// Between 3 and 5 seconds alive, a kicker's speed is reset to 0.1 on every frame, which
		// holds back its acceleration.
		if(isKicker) {
			if(timeAlive > 3 && timeAlive < 5)
				currentSpeed = 0.1f;
		}

		
		PlayerAvatar avatarInstance = (PlayerAvatar)playerAvatar.GetComponentInChildren(typeof(PlayerAvatar));

		// Once the avatar reaches the endzone, the runner only drifts at a fixed velocity and
		// skips the chase.
		if(avatarInstance.isInEndzone) {
			rigidBody.transform.rotation = new Quaternion(0, 180, 0, 0);
			rigidBody.velocity = new Vector3(0, 0, -1);
			return;
		}


		// After an avatar hit, currentSpeed starts at -0.5 and climbs back at accelerateSpeed per
		// second.
		if(currentSpeed < maxSpeed)
			currentSpeed += Time.deltaTime*accelerateSpeed;
		
		Vector3 currentPosition = rigidBody.transform.position;
		Vector3 targetPosition;
		
		float distance = avatarInstance.distance;
		
		float targetLeadX = leadSpotDistanceX;

		if(avatarInstance.hasBall) {
			// Once the avatar has been dead for over a second, a runner that did not hit it goes
			// after the ball instead.
			if(avatarInstance.isDead && avatarInstance.timeDead > 1 && !hitPlayer) {

				if(ball != null) {
					targetPosition = ball.transform.position;
					targetLeadX = 0;
				}

				else {
					targetPosition = new Vector3(0.6f, -1.3f, -12);
					targetLeadX = 0;
				}
				
				
			}
			
			else {
				
				targetPosition = playerAvatar.transform.position;
				
				if(distance > 45)
					targetLeadX = 0;
				}
		}
		
		else {
			if(ball != null) {
				targetPosition = ball.transform.position;
				targetLeadX = 0;
			}
			
			else {
				targetPosition = new Vector3(0.6f, -1.3f, -12);
				targetLeadX = 0;
			}
		}
		
		
		bool rotating = false;
		
		// Manhattan distance in the x–z plane; leadSpotDistance measures the same distance to
		// target plus lead.
		float straightLineDistance = (Mathf.Abs(currentPosition.x - targetPosition.x) + Mathf.Abs(currentPosition.z - targetPosition.z));
		
		float leadSpotDistance = (Mathf.Abs(currentPosition.x - targetPosition.x - targetLeadX) + Mathf.Abs(currentPosition.z - targetPosition.z - leadSpotDistanceZ));
		
		rigidBody.transform.rotation = new Quaternion(0, 180, 0, 0);


		// 10 * deltaTime is about 0.17 at 60 fps, so only a roll of 0 passes, roughly one frame in
		// 200. Within the first 2 seconds every frame passes.
		int boostRoll = Random.Range(0,200);

		if(boostRoll <= 10*Time.deltaTime || timeAlive <= 2) {
			rigidBody.AddForce(Vector3.forward*-0.25f*accelerateSpeed);
			boostTimer = 1;
		}


		if(boostTimer > 0)
			boostTimer -= Time.deltaTime;

		
		// Within 8 units, the runner faces the target. A frame-to-frame change in the rotation's y
		// above 0.01 counts as turning.
		if(straightLineDistance < 8) {
			rigidBody.transform.LookAt(new Vector3(targetPosition.x, currentPosition.y, targetPosition.z));
			
			if(previousRotation != null && previousRotation != rigidBody.transform.rotation) {
				
				
				float difference = Mathf.Abs(previousRotation.y - rigidBody.transform.rotation.y);
				
				if(difference > 0.01f)
					rotating = true;
			}
			
			
			previousRotation = rigidBody.transform.rotation;
		}

		Vector3 diff = Vector3.zero;
		Vector3 moveDirection = Vector3.zero;
		float moveSpeed = 0;

		// While boostTimer runs, diff stays zero, so the step at 286 zeroes the velocity and plays
		// the animation at 0.45.
		if(boostTimer > 0) {}
		else if(rotating && distance < 50) {
			diff = new Vector3(targetPosition.x, currentPosition.y, targetPosition.z) -  currentPosition;
			moveDirection = diff.normalized;

			moveSpeed = currentSpeed*0.75f;
		}

		else if(straightLineDistance < 2.5f || distance >45 ) {
			diff = new Vector3(targetPosition.x, currentPosition.y, targetPosition.z) -  currentPosition;
			moveDirection = diff.normalized;

			moveSpeed = currentSpeed;
		}
		
		else if(leadSpotDistance < 3.5f) {
			
			diff = new Vector3(targetPosition.x+targetLeadX, currentPosition.y, targetPosition.z+leadSpotDistanceZ) -  currentPosition;
			moveDirection = diff.normalized;
			
			moveSpeed = currentSpeed;
		}
		
		else {
			// The x differences are zeroed, so the runner moves only along z toward the lead line.
			diff = new Vector3(0 , currentPosition.y, targetPosition.z+leadSpotDistanceZ) -  new Vector3(0, currentPosition.y, currentPosition.z);
			moveDirection = diff.normalized;

			moveSpeed = currentSpeed;
		}

		float animationSpeed = 0;

		if(Mathf.Abs(diff.x) + Mathf.Abs(diff.z) < 0.05f) {
			rigidBody.velocity = new Vector3(0, 0, 0);
			animationSpeed = 0.45f;
		}
		else {
			rigidBody.velocity = moveDirection * moveSpeed;
			animationSpeed = moveSpeed;
		}


		// The animation speed follows moveSpeed, capped at 2.
		if(animationSpeed > 2) 
			animationSpeed = 2;

		enemyAnimation["playerRunningWithoutBall"].speed = animationSpeed;

	}



	public virtual void OnCollisionEnter (Collision theObject) {
		
		if(theObject.gameObject.tag == "Avatar") {

			currentSpeed = -0.5f;

			int randomNumber = Random.Range(1,101);
			hitPlayer = true;
			rigidBody.transform.LookAt(new Vector3(theObject.gameObject.transform.position.x, rigidBody.transform.position.y, theObject.gameObject.transform.position.z));
			if(randomNumber < tacklingFallingChance)
				Fall();
			else {
				enemyAnimation.CrossFade("playerTackling");
				// Plays the tackle animation, then resumes running once it completes.
				enemyAnimation.PlayQueued("playerRunningWithoutBall", QueueMode.CompleteOthers);
			}
		}
		
		if(theObject.gameObject.tag == "Blocker") {

			int randomNumber = Random.Range(1,101);

			if(randomNumber < blockingFallingChance)
				Fall();

			// Applied even when Fall ran, but by then Update no longer moves the runner.
			currentSpeed = calculatedBlockedSpeed;
		}
	}

	/// <summary>
	/// Disabling the collider ends further collisions. Making the body kinematic stops physics from
	/// moving it, and fell makes Update return early.
	/// </summary>
	public virtual void Fall() {
		((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = false;
		((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).useGravity = false;
		((Rigidbody)gameObject.GetComponent(typeof(Rigidbody))).isKinematic = true;
		enemyAnimation.CrossFade("playerTacklingFall");
		fell = true;

	}


	public virtual void OnTriggerEnter ( Collider theObject  ) {

		if(theObject.gameObject.tag == "Ball") {

			// The ball is taken only after four seconds alive, delay included.
			if(timeAlive > 4 ) {
				
				Object.Destroy(theObject.gameObject);
				StartCoroutine(gameController.OnsideRecovered());
			}
		}
	}
}
