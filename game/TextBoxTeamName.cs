/*
 * Shows an editable team name field that starts from gameVars.player1Name. On every edit the name
 * is uppercased and cut to maxLength, saved to the TEAM_NAME pref, and written back to gameVars.
 */
using UnityEngine;

[System.Serializable]
public class TextBoxTeamName : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private string txt;
	public string label;
	public int depth;
	private GameVars gameVars;
	private int maxLength = 10;
	private int numAttempts;
	
	public void Start()
	{
		this.areaNormalized = Utils.Normalize(area);
		this.boxNormalized = Utils.Normalize(box);
		this.gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		this.txt = gameVars.player1Name;
		// Font size scales with screen width; an 800-pixel-wide screen gives 0.115 × 800 = 92.
		guiSkin.GetStyle("TextField").fontSize = (int)(0.115f * Screen.width);
	}
	
	public void Update()
	{
	}
	
	public void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.depth = depth;
		//group determines the drawing parameters. We can just adjust the source
		GUI.BeginGroup(areaNormalized);
		
		GUI.Label(boxNormalized, label);
		string typedName = GUI.TextField(boxNormalized, txt).ToUpper();
		
		if(typedName != txt)
		{	
			if(typedName.Length <= maxLength)
			{
				txt = typedName;
			}
			else
			{
				// Caps the name at maxLength; a pasted 13-letter name keeps only its first 10
				// letters.
				txt = typedName.Substring(0, maxLength);
			}
			
			PlayerPrefs.SetString("TEAM_NAME", txt);
			gameVars.player1Name = txt;
		}
	
		GUI.EndGroup();
	}
}
