using System;
using UnityEngine;

[System.Serializable]
public class EndzoneText : MonoBehaviour
{
	private GameVars gameVars;

	public virtual void  Start () //gets called when the scene loads exactly once
	{
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		// The default name leaves the label text set in the scene.
		if(gameVars.player1Name != "YOUR TEAM") ((TextMesh) GetComponent(typeof(TextMesh))).text = gameVars.player1Name;
	}
	
	public virtual void  Update () //gets called once per frame
	{
	}

	public virtual void  Main () {}
}
