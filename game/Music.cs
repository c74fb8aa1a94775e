/*
 * Persistent background music player. The first object tagged Music survives scene loads and plays
 * soundMusic1 unless the saved music-off setting is 1. Any later copy destroys itself in Awake.
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour{
	
	public AudioClip soundMusic1;
	public bool startAtBeginning;
	
	private bool musicIsPlaying;
	private AudioSource audioS;

	
	public virtual void  Awake (){
		
		
		if(GameObject.FindGameObjectsWithTag("Music").Length>1)
		Destroy(gameObject);
		else
		{
			DontDestroyOnLoad(transform.gameObject);
			musicIsPlaying = false;
			audioS = GetComponent<AudioSource> ();
			audioS.clip = soundMusic1;
		}
		
		
	}
	
	public virtual void  Start (){
		StartMusic();
	}
	
	public virtual void  StartMusic (){
		
		if(!musicIsPlaying)
		{
			if(startAtBeginning)
			{
			}
			else
			{
				// Unless startAtBeginning is set, playback skips the first 24.5 seconds of the
				// clip.
				audioS.time = 24.5F;
			}
			
			// Returning here leaves musicIsPlaying false, so a later StartMusic call can still
			// start playback.
			if( PlayerPrefs.GetInt( SoundToggle.MUSIC_OFF_PREF_KEY ) == 1) {
			     return;
			} else {
			     audioS.Play();
			}
			
			musicIsPlaying = true;
		}
	}
	
	
	public virtual void  StopMusic (){
		audioS.Stop();
		// Clearing the flag lets StartMusic play again, re-applying the 24.5-second offset.
		musicIsPlaying = false;
	}
	
	public virtual void  Update (){
	}
}
