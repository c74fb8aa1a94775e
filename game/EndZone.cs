using UnityEngine;

[System.Serializable]
public class EndZone : MonoBehaviour
{
	public virtual void  Start () //gets called when the scene loads exactly once
	{
	}
	
	public virtual void  Update () //gets called once per frame
	{
	}

	public virtual void  Main () {}
}
