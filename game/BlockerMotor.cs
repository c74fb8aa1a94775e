/*
 * Drives one blocker through a timed, randomized run. Start is a coroutine that puts the current
 * uniform on the model, randomizes the speed, then steps the rigidbody's z velocity through a
 * fixed schedule of waits. Update counts down a look timer, which OnCollisionEnter sets on an
 * enemy hit, and resets the rotation to identity every frame. A collision with the avatar
 * overrides the velocity the schedule last set, until a later step of the schedule, if one
 * remains, replaces it.
 */
using System;
using System.Collections;
using UnityEngine;

public class BlockerMotor : MonoBehaviour {
	
	public float speed;
	public Material[] uniformMaterials;
	
	private Animation anim;
	private bool startedRunning;
	private float lookatTimer;
	private float lookLength = 2.0f;
	private Vector3 enemyLoc;
	private GameVars gameVars;
	private Rigidbody rigB;
	
	public IEnumerator Start () {
		
		gameVars = GameObject.Find("GameVars").GetComponent<GameVars>();
	
		rigB = this.gameObject.GetComponent<Rigidbody>();
		Transform cube = this.gameObject.transform.Find("PlayerModel").Find("Cube");
		SkinnedMeshRenderer cubeMesh = cube.GetComponent<SkinnedMeshRenderer>();
		// The index comes from GameVars.currentUniform, so it must lie within uniformMaterials;
		// otherwise this throws and the rest of Start never runs.
		cubeMesh.material = uniformMaterials[gameVars.currentUniform];
		anim = this.gameObject.GetComponent<Animation>();
		
		// Scales the inspector speed by up to 20% either way, so speed 10 becomes a value from 8
		// to 12. Every later velocity and animation speed derives from this value.
		speed *= UnityEngine.Random.Range(0.8f, 1.2f);
		
		// Running into position
		yield return new WaitForSeconds ((2) * UnityEngine.Random.Range(0.9f, 1.1f));
		// After about 1.8 to 2.2 seconds the blocker runs toward negative z. The running clip
		// plays at a quarter of speed, e.g. 2.5x for speed 10.
		rigB.velocity = new Vector3(0,0, speed * -1);
		anim["playerRunning"].speed = speed/4;
		
		yield return new WaitForSeconds ((2) * UnityEngine.Random.Range(0.9f, 1.1f));
		// Reverses to positive z at full speed for the block.
		rigB.velocity = new Vector3(0,0, speed);
		
		// Blocking
		anim["playerBlocking"].speed = speed*2;
		// Cross-fading blends from the running clip instead of cutting straight to the blocking
		// clip.
		anim.CrossFade("playerBlocking");
		
		// Slowing down
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		// Each later step waits 2.4 to 3.6 seconds, then sets half speed or 15% of speed along
		// positive z. After the last step the coroutine ends and the rigidbody keeps whatever
		// velocity it then has.
		rigB.velocity = new Vector3(0,0, speed*0.5f);

		// Slowing down 2
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed*0.5f);

		// Slowing down 3
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);

		// Slowing down 4
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);

		// Slowing down 5
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);

		// Slowing down 6
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);

		// Slowing down 7
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);
		
		// Slowing down 8
		yield return new WaitForSeconds ((3) * UnityEngine.Random.Range(0.8f, 1.2f));
		rigB.velocity = new Vector3(0,0, speed* 0.15f);

	}
	
	public void Update ()
	{
		
		// lookatTimer is only set to lookLength, in OnCollisionEnter, so it counts down for two
		// seconds after each enemy hit.
		if(lookatTimer > 0)
		{
			lookatTimer -= Time.deltaTime;
			
			// Both branches reset the rotation, so the enemy timer and location do not change how
			// the blocker faces.
			rigB.transform.rotation = Quaternion.identity;
		} else 
		{
			rigB.transform.rotation = Quaternion.identity;
		}
	}
	
	public void OnCollisionEnter(Collision theObject) {
		if(theObject.gameObject.tag == "Avatar")
		{
			// With a randomized speed of 10 this gives 13 along positive z.
			rigB.velocity = new Vector3(0,0, speed*1.3f); // run a bit after
		}else 	if(theObject.gameObject.tag == "Enemy")
		{
			lookatTimer = lookLength;
			enemyLoc = theObject.gameObject.transform.position;
		}
	}
}
