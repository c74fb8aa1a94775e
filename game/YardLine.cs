using UnityEngine;

/// <summary>
/// This only holds a distance value set in the inspector; the empty Start and Update do nothing.
/// </summary>
[System.Serializable]
	 public class YardLine : MonoBehaviour
{
	public int distance;
	
	// Use this for initialization
	 public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	 public virtual void Update ()
	{
	}
}
