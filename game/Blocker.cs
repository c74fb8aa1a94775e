/*
 * Scales a blocker to the blockers' size skill: a larger skill widens it in x and z and enlarges
 * its sphere collider. Start needs gameVars, which only Main assigns, so Main must run first.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Blocker : MonoBehaviour
{
	private GameVars gameVars;

	public virtual void Start()
	{
		float sizeSkillValue = System.Convert.ToSingle(gameVars.skillsBlockers[Equipment.TYPE_SIZE]);
		// A size skill of 180 gives a scale of 1.25, and 128 gives a collider radius of 0.45; zero
		// gives 0.85 and 0.15.
		float scaleXZ = 0.85f + 0.4f * sizeSkillValue / 180;
		float colliderRadius = 0.15f + 0.3f * sizeSkillValue / 128;
		Vector3 newScale = gameObject.transform.localScale;
		newScale.z = scaleXZ;
		gameObject.transform.localScale = newScale;
		newScale = gameObject.transform.localScale;
		newScale.x = scaleXZ;
		gameObject.transform.localScale = newScale;
		SphereCollider sphereCollider = (SphereCollider)(gameObject.GetComponent(typeof(SphereCollider)));
		sphereCollider.radius = colliderRadius;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
		gameVars = (GameVars)(GameObject.Find("GameVars")).GetComponent(typeof(GameVars));
	}

}
