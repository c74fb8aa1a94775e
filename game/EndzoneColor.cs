using UnityEngine;

[System.Serializable]
public class EndzoneColor : MonoBehaviour
{
	public Material[] materials;
	private GameVars gameVars;

	public virtual void  Start () //gets called when the scene loads exactly once
	{
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		MeshRenderer renderer = (MeshRenderer) GetComponent(typeof(MeshRenderer));
		int currentEndzone = gameVars.currentEndzone;
		// Stage 0 (tutorial) and 999 (matchup) use fixed materials 4 and 5, so the array needs at
		// least 6 entries.
		if(gameVars.currentStage.num == 0) currentEndzone = 4; //tutorial
		else if(gameVars.currentStage.num == 999) currentEndzone = 5; //matchup
		renderer.material = materials[currentEndzone];
	}
	
	public virtual void  Update () //gets called once per frame
	{
	}

	public virtual void  Main () {}
}
