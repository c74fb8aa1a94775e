/*
 * Draws a redeem-code text field and, when the typed code becomes five characters long, asks a
 * server to redeem it for credits. OnGUI starts the AttemptRedeem coroutine, which writes
 * resultMsgTxt, and later OnGUI passes show that message in a box. Redeemed codes are remembered
 * per device in PlayerPrefs, keyed by the code itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextBoxRedeem : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	public string txt;
	public Rect resultMsgBox;
	private Rect resultMsgBoxNormalized;
	private string resultMsgTxt;
	public string label;
	public int depth;
	public string serverUrl1 = "http://redeem.example/games/redeem.php?";
	private GameVars gameVars;
	/// <summary>
	/// Counts redeem attempts for this component's lifetime; from the 21st on, each attempt is
	/// refused without a request.
	/// </summary>
	private int numAttempts;
	
	public void Start()
	{
		this.areaNormalized = Utils.Normalize(area);
		this.boxNormalized = Utils.Normalize(box);
		this.resultMsgBoxNormalized = Utils.Normalize(resultMsgBox);
		this.gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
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
		
		if(resultMsgTxt != null && resultMsgTxt != string.Empty)
		{
			GUI.Box(resultMsgBoxNormalized, resultMsgTxt);
		}
		
		GUI.Label(boxNormalized, label);
		// Input is lowercased, so codes are sent and stored in lowercase. A request starts only on
		// a frame where the text changes to exactly five characters, so deleting a letter and
		// retyping it fires again.
		string typedCode = GUI.TextField(boxNormalized, txt).ToLower();
		
		if(typedCode != txt)
		{	
			if(typedCode.Length == 5)
			{
				StartCoroutine(AttemptRedeem(typedCode + ""));
			}
			
			txt = typedCode;
		}
		GUI.EndGroup();
	}
	
	public virtual IEnumerator AttemptRedeem(string code)
	{
		numAttempts++;
		
		if(numAttempts > 20)
		{
			resultMsgTxt = "EXCEEDED MAX ATTEMPTS,\n CONTACT SUPPORT FOR HELP.";
			yield break;
		}
		
		resultMsgTxt = "CHECKING CODE: " + code + ", \n PLEASE WAIT...";
		string urlString = serverUrl1 + "code=" + code;
		
		WWW www = new WWW(urlString);
		
		yield return www;
		
		// check for errors
		if (www.error != null) 
		{
			resultMsgTxt = "UNABLE TO SUBMIT CODE,\nCONTACT SUPPORT FOR HELP.";
		} 
		else
		{
			// The reply is read as a number: -1 means expired, 0 means invalid, and any other
			// value is the credit amount added.
			int cash = int.Parse(www.text);
			if(cash == -1)
			{
				resultMsgTxt = "CODE: " + code + " HAS EXPIRED";
			}
			else if(cash == 0)
			{
				resultMsgTxt = "CODE: " + code + " IS NOT VALID";
			}
			else
			{
				if(PlayerPrefs.GetString(code) == "1")
				{
					resultMsgTxt = "YOU HAVE ALREADY REDEEMED CODE: " + code;
				}
				else
				{
					((Credit)gameVars.GetComponent(typeof(Credit))).AddCredits(cash, "reward", "redeem");
					resultMsgTxt = "REDEEMED CODE: " + code + " for $" + www.text + "!";
					PlayerPrefs.SetString(code, "1");
				}				
			}
			
			www.Dispose();
		}
	}
}
