/*
 * Shows a replay button only on devices where the scene's Replay object reports support. Clicking
 * it plays the menu select sound and opens the replay list. Support is checked when the scene
 * starts and again 4.2 seconds later, so the button can appear after a delay.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ButtonReplaySignon : MonoBehaviour {
    
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	private string txt;
	private bool isSignedIn = false;
	private bool clicked = false;
	
	/// <summary>
	/// Starts false and becomes true only when a support check passes. OnGUI draws nothing while it
	/// is false, and nothing sets it back to false.
	/// </summary>
	private bool enabledForDevice;
	
	private Replay replay;
	
	public IEnumerator Start ()
	{
		areaNormalized = Utils.Normalize( area );
		boxNormalized = Utils.Normalize( box );
		
		var replayObject = GameObject.Find("Replay");
		
		if( replayObject != null ) {
			replay = (Replay) replayObject.GetComponent(typeof(Replay));
			if( replay.IsSupported() ) {
				enabledForDevice = true;
			}
			yield return new WaitForSeconds( 4.2f );
			
			if( replay.IsSupported() ) {
				enabledForDevice = true;
			}
		}
		
	}
	
	public void Update ()
	{
	}
	
	public void OnGUI ()
	{
		if( !enabledForDevice ) return;
		
		GUI.skin = guiSkin;
		GUI.depth = -1;
		GUI.BeginGroup( areaNormalized );	
		if( GUI.Button( new Rect( boxNormalized ), "" )) {
			GameObject.Find("MenuSounds").SendMessage("Play_select");
			replay.ShowReplays();
		}
		GUI.EndGroup();
	}
}
