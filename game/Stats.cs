/*
 * Empty MonoBehaviour with no fields and no-op lifecycle methods.
 */
using UnityEngine;

[System.Serializable]
public class Stats : MonoBehaviour
{
	public Stats () {}
	
	public void Start () {}
	
	
	public void Update () {}
}
