/*
 * Holds one persistent player for menu sound effects. Each Play_ method plays its assigned clip as
 * a one-shot on the object's AudioSource, so overlapping effects do not cut each other off. Other
 * scripts reach it by object name through SendMessage, as NagPopup does with Play_select.
 */
using UnityEngine;

[System.Serializable]
public class MenuSounds : MonoBehaviour{
	
	public AudioClip curplunk;
	public AudioClip flat_synth;
	public AudioClip futuristic_cricket_sound;
	public AudioClip golden_chimes;
	public AudioClip high_pitched_light_sabor;
	public AudioClip high_then_low_beep;
	public AudioClip keyboard_tap;
	public AudioClip lazer_gun;
	public AudioClip light_sabor;
	public AudioClip long_positive_chime;
	public AudioClip pops_going_up;
	public AudioClip positive_sinth;
	public AudioClip quiet_dinner_bell;
	public AudioClip quiet_future_cricket;
	public AudioClip quiete_triangle;
	public AudioClip robot_detroyer_downloaded;
	public AudioClip sad_low_beep;
	public AudioClip select;
	public AudioClip triangle_hit_twice;
	public AudioClip song_end;

	
	private AudioSource audioS;
	
	
	/// <summary>
	/// Keeps this object alive across scene loads so menu sounds survive scene changes.
	/// </summary>
	public virtual void  Awake (){
		DontDestroyOnLoad(this);
	}
	
	public virtual void  Start (){
		// A copy arriving with a newly loaded scene finds two objects tagged MenuSounds and
		// destroys itself, keeping the first one. Destroy takes effect at the end of the frame, so
		// the AudioSource lookup below still runs.
		if(GameObject.FindGameObjectsWithTag("MenuSounds").Length>1)
		Destroy(gameObject);
		audioS = GetComponent<AudioSource> ();
		
	}
	
	public virtual void  Play_curplunk (){
		audioS.PlayOneShot(curplunk);
	}
	
	public virtual void  Play_flat_synth (){
		audioS.PlayOneShot(flat_synth);
	}
	
	/// <summary>
	/// Same clip as Play_flat_synth, played at a quarter of the source volume.
	/// </summary>
	public virtual void  Play_flat_synth_quiet (){
		audioS.PlayOneShot(flat_synth, 0.25f);
	}
	
	
	public virtual void  Play_futuristic_cricket_sound (){
		audioS.PlayOneShot(futuristic_cricket_sound);
	}
	
	public virtual void  Play_golden_chimes (){
		audioS.PlayOneShot(golden_chimes);
	}
	
	public virtual void  Play_high_pitched_light_sabor (){		
		// Fetches the AudioSource itself, so this method still works if it is called before Start
		// has run.
		if(audioS == null) audioS = GetComponent<AudioSource> ();
		audioS.PlayOneShot(high_pitched_light_sabor);
		
	}
	
	public virtual void  Play_high_then_low_beep (){
		audioS.PlayOneShot(high_then_low_beep);
	}
	
	public virtual void  Play_keyboard_tap (){
		audioS.PlayOneShot(keyboard_tap);
	}
	
	public virtual void  Play_lazer_gun (){
		audioS.PlayOneShot(lazer_gun);
	}
	
	public virtual void  Play_light_sabor (){
		audioS.PlayOneShot(light_sabor);
	}
	
	public virtual void  Play_long_positive_chime (){
		audioS.PlayOneShot(long_positive_chime);
	}
	
	public virtual void  Play_pops_going_up (){
		audioS.PlayOneShot(pops_going_up);
	}
	
	public virtual void  Play_positive_sinth (){
		audioS.PlayOneShot(positive_sinth);
	}
	
	public virtual void  Play_quiet_dinner_bell (){
		audioS.PlayOneShot(quiet_dinner_bell);
	}
	
	public virtual void  Play_quiet_future_cricket (){
		audioS.PlayOneShot(quiet_future_cricket);
	}
	
	public virtual void  Play_quiete_triangle (){
		audioS.PlayOneShot(quiete_triangle);
	}
	
	public virtual void  Play_robot_detroyer_downloaded (){
		audioS.PlayOneShot(robot_detroyer_downloaded);
	}
	
	public virtual void  Play_select (){
		audioS.PlayOneShot(select);
	}
	
	public virtual void  Play_triangle_hit_twice (){
		audioS.PlayOneShot(triangle_hit_twice);
	}
	
	public virtual void  Play_sad_low_beep (){
		audioS.PlayOneShot(sad_low_beep);
	}
	
	public virtual void  Play_song_end (){
		// Played at 0.35 of the source volume.
		audioS.PlayOneShot(song_end, 0.35f);
	}
}
