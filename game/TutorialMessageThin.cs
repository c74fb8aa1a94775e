/*
 * Shows the tutorial message at index gameVars.currentMessage in the messages array, blanking the
 * box for half a second whenever that index changes. Start resets the index to 0 and, if nothing
 * has changed it after seven seconds, moves it to 1. TutorialButtonNext sets the later indices.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialMessageThin : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect messageBox;
	private Rect messageBoxNormalized;
	public string[] messages;
	private GameVars gameVars;
	private bool swappingMessage;
	private float msgSwapTime = 0.5f;
	private float msgSwapTimer;
	private int lastMsg;
	
	public TutorialMessageThin() {}
	
    public IEnumerator Start()
	{
		this.areaNormalized = Utils.Normalize(area);
		this.messageBoxNormalized = Utils.Normalize(messageBox);
		
		guiSkin.GetStyle("box").fontSize = (int)(0.045f * Screen.width);
		guiSkin.GetStyle("box").padding.left = (int)(0.24f * Screen.width);
			
		GameObject gameVarsObject = GameObject.Find("GameVars");
		gameVars = (GameVars)(gameVarsObject.GetComponent(typeof(GameVars)));
		
		gameVars.currentMessage = 0;
		lastMsg = gameVars.currentMessage;
		
		yield return new WaitForSeconds(7f);
		if(gameVars.currentMessage == 0)
			gameVars.currentMessage = gameVars.currentMessage + 1;
	}
	
	public void Update()
	{
		// Counted here, once a frame; OnGUI runs several times a frame.
		if(swappingMessage)
			msgSwapTimer += Time.deltaTime;
	}
	
	public void OnGUI()
	{
		GUI.skin = guiSkin;
		//group determines the drawing parameters. We can just adjust the source
		GUI.BeginGroup(areaNormalized);
				
		// Changes are detected here and restart the blank period. Update advances msgSwapTimer, so
		// the text returns on the first pass after the timer exceeds msgSwapTime.
		if(lastMsg != gameVars.currentMessage)
		{
			swappingMessage = true;
			msgSwapTimer = 0;
			lastMsg = gameVars.currentMessage;
		}
		
		if(swappingMessage)
		{
			if(msgSwapTimer > msgSwapTime)
				swappingMessage = false;
		}
		
		if(swappingMessage)
			GUI.Box(messageBoxNormalized, string.Empty);
		else
			GUI.Box(messageBoxNormalized, messages[gameVars.currentMessage]);
		GUI.EndGroup();
	}
}
