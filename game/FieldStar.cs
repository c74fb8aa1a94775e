/*
 * Places and animates a collectible star for the current stage and round, then reacts when the
 * returner reaches it. Start marks the star as already earned from the stage's per-round flags.
 * For stages other than 0 and 999 it picks random tenth-steps across the field by stage tier and
 * round, then converts them to world x and z. It then starts a pulse, a slow spin, and either a
 * fixed sway or a sweep between the start and end steps. HitByReturner activates the star and
 * tells GameController, and PlayerWentTooFar fades out a star that was neither earned nor hit.
 */
using UnityEngine;
using System;

[Serializable]
public class FieldStar : MonoBehaviour {

	/// <summary>
	/// isAchieved comes from stage data and isActivated from a hit. HitByReturner ignores hits
	/// while isVisible is false, and PlayerWentTooFar clears it.
	/// </summary>
	private bool isAchieved	= false;
	private bool isActivated	= false;
	public bool isVisible	= false;
	
	public MeshRenderer meshRenderer;
	public Material[] mat;
	public Material[] mat_activated;
	
	private GameController gameController;
	private GameVars gameVars;
	
	public void Start () {
		gameController 		= GameObject.Find("GameController").GetComponent<GameController>();
		gameVars 			= GameObject.Find("GameVars").GetComponent<GameVars>();
		
		int stageNum 		= gameVars.currentStage.num;
		int currentRound 	= gameVars.currentStage.currentRound;
		// Only rounds 1 to 3 are checked; any other round leaves the star unearned.
		if(currentRound == 1 && gameVars.currentStage.gotStarRound1)			isAchieved = true;
		else if(currentRound == 2 && gameVars.currentStage.gotStarRound2)	isAchieved = true;
		else if(currentRound == 3 && gameVars.currentStage.gotStarRound3)	isAchieved = true;
		
		if(isAchieved)	meshRenderer.materials = mat_activated;
		
		// For these two stage numbers the materials are still set, but positioning, scaling and
		// every tween are skipped.
		if(gameVars.currentStage.num == 999 || gameVars.currentStage.num == 0)	return;
		
		// pos
		float xFrom 				= -6.248f;
		float xTo 					= 3.26f;
		float zFrom 				= -1.55f;
		float zTo 					= 4.05f;
		
		// posNum and posNumEnd are tenths across x from xFrom to xTo; zPosNum is tenths across z
		// from zFrom to zTo.
		int posNum 				= 1;
		int zPosNum				= 1;
		int posNumEnd 			= 2;
		// When true, the star moves a fixed 3 units back and forth instead of sweeping between
		// posNum and posNumEnd.
		bool swayInPlace 		= false; 
		
		if(stageNum >= 22){
			if(currentRound == 3){
				// The integer Random.Range excludes its maximum, so this is a 50% branch, and
				// Range(3,6) yields 3, 4 or 5.
				if(UnityEngine.Random.Range(0,100) >= 50){
					posNum 			= UnityEngine.Random.Range(3,6);
					zPosNum 		= UnityEngine.Random.Range(1,6);
					swayInPlace 	= true;
				}else{
					posNum 		= UnityEngine.Random.Range(1,11);
					if(posNum > 5)		posNumEnd = posNum - 1;
					else				posNumEnd = posNum + 1;
					zPosNum 	= UnityEngine.Random.Range(3,9);
				}
			}else{
				if(UnityEngine.Random.Range(0,100) >= 50){
					posNum 		= UnityEngine.Random.Range(1,11);
					// The end step is mirrored five tenths away and stays within 1 to 10: posNum 7
					// gives 2, and posNum 3 gives 8.
					if(posNum > 5)		posNumEnd = posNum - 5;
					else				posNumEnd = posNum + 5;
					zPosNum 	= 1;
				}else{
					posNum 		= UnityEngine.Random.Range(3,7);
					if(posNum > 5)		posNumEnd = posNum - 1;
					else				posNumEnd = posNum + 1;
					zPosNum 	= UnityEngine.Random.Range(1,6);
				}
			}
		}else if(stageNum >= 10){
			if(currentRound == 3){
				if(UnityEngine.Random.Range(0,100) >= 50){
					posNum 		= UnityEngine.Random.Range(3,6);
					zPosNum 	= UnityEngine.Random.Range(1,5);
					swayInPlace = true;
				}else{
					posNum 		= UnityEngine.Random.Range(1,11);
					posNumEnd 	= posNum;
					zPosNum 	= UnityEngine.Random.Range(3,9);
				}
			}else if(currentRound == 2){
				posNum 			= UnityEngine.Random.Range(1,11);
				if(posNum > 5)		posNumEnd = posNum - 5;
				else				posNumEnd = posNum + 5;
				zPosNum 		= 1;
			}else{
				posNum 			= UnityEngine.Random.Range(3,6);
				zPosNum 		= 1;
				swayInPlace 	= true;
			}
		}else if(stageNum >= 7){
			posNum 			= UnityEngine.Random.Range(3,6);
			if(currentRound == 3){
				zPosNum = UnityEngine.Random.Range(1,4);
				swayInPlace 	= true;
			}else if(currentRound == 2){
				// Example: posNum 4 gives posNumEnd 7 and a sweep of 3 * 0.75 = 2.25 s.
				if(posNum > 5)		posNumEnd = posNum - 3;
				else				posNumEnd = posNum + 3;
				zPosNum = 1;
			}else{
				zPosNum = 1;
				swayInPlace 	= true;
			}
		}else if(stageNum >= 4){
			posNum 			= UnityEngine.Random.Range(3,8);
			if(posNum > 5)		posNumEnd = posNum - 2;
			else				posNumEnd = posNum + 2;
			if(currentRound == 3)	zPosNum = UnityEngine.Random.Range(2,7);
			else					zPosNum = 1;
		}else{
			posNum 			= UnityEngine.Random.Range(3,8);
			posNumEnd		= posNum;
			if(currentRound == 3)	zPosNum = UnityEngine.Random.Range(3,8);
			else					zPosNum = 1;
		}
		
		// The x span is 3.26 - (-6.248) = 9.508, so step 3 maps to -6.248 + 0.3 * 9.508 = -3.3956.
		float xToFinal 			= xFrom + posNumEnd/10f*(xTo-xFrom);
		// The sweep takes 0.75 s per tenth travelled in either direction.
		float sweepTime			= (Mathf.Abs(posNumEnd - posNum)) * 0.75f; 
		
		float xFromFinal = xFrom + posNum/10f*(xTo-xFrom);
		
		Vector3 position = transform.position;
		position.x = xFromFinal;
		transform.position = position;
		
		// The z span is 5.6, so zPosNum 1 gives -1.55 + 0.56 = -0.99.
		float zFinal = zFrom + zPosNum/10f*(zTo-zFrom);
		position = transform.position;
		position.z = zFinal;
		transform.position = position;
		
		// Early stages enlarge the star (three times on stage 1, twice on stage 2) before goSizeTo
		// is computed, so the pulse works from the enlarged size.
		if(stageNum == 1){
			Vector3 scale = transform.localScale;
			scale.x = scale.x * 3f;
			transform.localScale = scale;
			
			scale = transform.localScale;
			scale.z = scale.z * 3f;
			transform.localScale = scale;
		}else if(stageNum == 2){
			Vector3 scale = transform.localScale;
			scale.x = scale.x * 2f;
			transform.localScale = scale;
		
			scale = transform.localScale;
			scale.z = scale.z * 2f;
			transform.localScale = scale;
		}

		float goSizeTo = transform.localScale.x * 1.09f;
		// Endless 0.5 s pulse to 9% larger in x and z.
		iTween.ScaleTo(gameObject, iTween.Hash("x",goSizeTo,"z",goSizeTo,"loopType","pingPong","easeType","easeInOutQuad","time",0.5f));
		
		iTween.RotateBy(gameObject, iTween.Hash("y",20f,"loopType","none","time",3600f));
		
		if(swayInPlace){
			iTween.MoveBy(gameObject, iTween.Hash("x",3f,"loopType","pingPong","easeType","easeInOutQuad","time",3f));
		}else{
			// z is kept where it is, so the sweep runs along x only, from xFromFinal to xToFinal.
			float goZTo = transform.position.z + 0;
			iTween.MoveTo(gameObject, iTween.Hash("x",xToFinal,"z",goZTo,"loopType","pingPong","easeType","easeInOutQuad","time",sweepTime ));
		}
	}
	
	public void Update () {
	
	}
	
	/// <summary>
	/// Counts only while visible and when the returner carries the ball. Stopping all tweens first
	/// replaces the pulse and sweep with a single turn and an 11% grow.
	/// </summary>
	public void HitByReturner(bool hasBall){
		if(!isVisible || !hasBall)	return;
		
		isActivated			= true;
		meshRenderer.materials = mat_activated;
		iTween.Stop(gameObject);
		
		iTween.RotateBy(gameObject, iTween.Hash("y",1.25f,"loopType","none","time",3f,"easeType","easeOutQuad"));
		
		float goSizeTo = transform.localScale.x * 1.11f;
		iTween.ScaleTo(gameObject, iTween.Hash("x",goSizeTo,"z",goSizeTo,"loopType","none","easeType","easeInOutQuad","time",0.5f));
		
		gameController.ReturnerHitFieldStar();
	}
	
	public void PlayerWentTooFar(){
		// Stars already earned or hit this play stay shown; any other star is hidden and fades to
		// transparent over 1 s.
		if(!isAchieved && !isActivated){
			isVisible = false;
			iTween.FadeTo(gameObject,0f,1f);
		}
	}	
}
