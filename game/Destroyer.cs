/*
 * Destroys its own game object after the configured number of seconds.
 */
using UnityEngine;
using System.Collections;

public class Destroyer : MonoBehaviour
{
	public float seconds;
	
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds (seconds);
		Destroy (gameObject);
	}
	
	public void Update(){}
}
