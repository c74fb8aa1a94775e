/*
 * Plays commentator voice lines through one AudioSource taken from the same GameObject in Start,
 * and each numbered clip field has its own Play method. Most of those methods share one cooldown:
 * a call plays only when timer has run down to zero, then restarts it at timeout, and Update
 * counts it down each frame. The NiceReturn, NiceRun, PoorEffort, Safety and Touchdown methods
 * skip that check and leave the timer alone. The unnumbered Play methods pick a clip at random,
 * sometimes from several groups or with uneven weights, and then call a numbered method, so any
 * cooldown still applies after the pick.
 */
using UnityEngine;

[System.Serializable]
 public class VoiceOvers : MonoBehaviour
{
	/// <summary>
	/// Clips are set in the Unity inspector. Numbered fields hold interchangeable takes of the same
	/// line, and the random pickers further down choose among them.
	/// </summary>
	public AudioClip AndHesGone01;
	public AudioClip AndHesGone02;
	public AudioClip AndHesGone03;
	public AudioClip BreaksATackle01;
	public AudioClip BreaksATackle02;
	public AudioClip BreaksATackle03;
	public AudioClip BreaksFree01;
	public AudioClip BreaksFree02;
	public AudioClip BreaksFree03;
	public AudioClip ClockIsTicking01;
	public AudioClip ClockIsTicking02;
	public AudioClip ClockIsTicking03;
	public AudioClip ClockIsTicking04;
	public AudioClip ClockIsTicking05;
	public AudioClip CrossedTheFifty01;
	public AudioClip CrossedTheFifty02;
	public AudioClip CrossedTheFifty03;
	public AudioClip FieldsTheKick01;
	public AudioClip FieldsTheKick02;
	public AudioClip FieldsTheKick03;
	public AudioClip FieldsTheKick04;
	public AudioClip FieldsTheKick05;
	public AudioClip FieldsTheKick06;
	public AudioClip FieldsTheKick07;
	public AudioClip FindsALane01;
	public AudioClip FindsALane02;
	public AudioClip FindsALane03;
	public AudioClip GetsABlock01;
	public AudioClip GetsABlock02;
	public AudioClip GetsABlock03;
	public AudioClip HeCouldGo01;
	public AudioClip HeCouldGo02;
	public AudioClip HeCouldGo03;
	public AudioClip HesGonnaScore01;
	public AudioClip HesGonnaScore02;
	public AudioClip HesGonnaScore03;
	public AudioClip NiceReturn01;
	public AudioClip NiceReturn02;
	public AudioClip NiceReturn03;
	public AudioClip NiceRun01;
	public AudioClip NiceRun02;
	public AudioClip Oops01;
	public AudioClip Oops02;
	public AudioClip Oops03;
	public AudioClip PastMidField01;
	public AudioClip PastMidField02;
	public AudioClip PastMidField03;
	public AudioClip PoorEffort01;
	public AudioClip PoorEffort02;
	public AudioClip PoorEffort03;
	public AudioClip Safety01;
	public AudioClip Safety02;
	public AudioClip Safety03;
	public AudioClip ShedsATackle01;
	public AudioClip ShedsATackle02;
	public AudioClip ShedsATackle03;
	public AudioClip Spins01;
	public AudioClip Spins02;
	public AudioClip Spins03;
	public AudioClip ToTheFifty01;
	public AudioClip ToTheFifty02;
	public AudioClip ToTheFifty03;
	public AudioClip ToTheTwenty01;
	public AudioClip ToTheTwenty02;
	public AudioClip ToTheTwenty03;
	public AudioClip Touchdown01;
	public AudioClip Touchdown02;
	public AudioClip Touchdown03;
	public AudioClip UhOh01;
	public AudioClip UhOh02;
	public AudioClip UhOh03;
	public AudioClip UhOh04;
	
	/// <summary>
	/// Cooldown length in seconds that RestartTimer loads into timer; gated lines that start closer
	/// together than this are dropped.
	/// </summary>
	float timeout = 1.1f;
	/// <summary>
	/// Seconds of cooldown left. It starts at the float default of 0, so the first gated call after
	/// the scene loads always plays.
	/// </summary>
	float timer;
	
	/// <summary>
	/// Every Play method uses this source, so none of them should run before Start has assigned it.
	/// </summary>
	AudioSource audioS;	

	 public virtual void Awake ()
	{
	}

	// Use this for initialization
	 public virtual void Start ()
	{
		// PlayOneShot is used throughout, so a new clip on this source plays alongside any clip
		// that is still sounding.
		audioS = (AudioSource)GetComponent (typeof(AudioSource));	
	}
	
	// Update is called once per frame
	 public virtual void Update ()
	{		
		// Counting down stops once timer reaches zero or below, so it can end slightly negative;
		// for example 0.01 minus a 0.016 frame leaves -0.006. The gate treats any value at or
		// below zero as open.
		if (!(timer <= 0))
			timer -= Time.deltaTime;	
	}
	
	 /// <summary>
	 /// Because this is public, outside code can call it to block every gated line for timeout
	 /// seconds without playing anything.
	 /// </summary>
	 public virtual void RestartTimer () { timer = timeout; }
	
	 public virtual void Play_AndHesGone01 ()
	{				
		// Gate shared by every timed method: if the cooldown is still running the call is dropped,
		// with no sound and no queuing. Otherwise the timer restarts first and the clip plays.
		// With timeout at 1.1, a call at 0 s plays, a call at 0.5 s is dropped, and a call at 1.2
		// s plays once Update has counted timer down.
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (AndHesGone01);
	}
	
	 public virtual void Play_AndHesGone02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (AndHesGone02);
	}
	
	 public virtual void Play_AndHesGone03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (AndHesGone03);
	}
	
	 public virtual void Play_BreaksATackle01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksATackle01);
	}
	
	 public virtual void Play_BreaksATackle02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksATackle02);
	}
	
	 public virtual void Play_BreaksATackle03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksATackle03);
	}	
	
	 public virtual void Play_BreaksFree01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksFree01);
	}
	
	 public virtual void Play_BreaksFree02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksFree02);
	}
	
	 public virtual void Play_BreaksFree03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (BreaksFree03);
	}	
	
	 public virtual void Play_ClockIsTicking01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ClockIsTicking01);
	}
	
	 public virtual void Play_ClockIsTicking02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ClockIsTicking02);
	}
	
	 public virtual void Play_ClockIsTicking03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ClockIsTicking03);
	}		
	
	 public virtual void Play_ClockIsTicking04 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ClockIsTicking04);
	}
	
	 public virtual void Play_ClockIsTicking05 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ClockIsTicking05);
	}
	
	 public virtual void Play_CrossedTheFifty01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (CrossedTheFifty01);
	}
	
	 public virtual void Play_CrossedTheFifty02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (CrossedTheFifty02);
	}
	
	 public virtual void Play_CrossedTheFifty03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (CrossedTheFifty03);
	}		
	
	 public virtual void Play_FieldsTheKick01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick01);
	}
	
	 public virtual void Play_FieldsTheKick02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick02);
	}
	
	 public virtual void Play_FieldsTheKick03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick03);
	}		
	
	 public virtual void Play_FieldsTheKick04 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick04);
	}
	
	 public virtual void Play_FieldsTheKick05 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick05);
	}	
	
	 public virtual void Play_FieldsTheKick06 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick06);
	}
	
	 public virtual void Play_FieldsTheKick07 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FieldsTheKick07);
	}		
	
	 public virtual void Play_FindsALane01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FindsALane01);
	}
	
	 public virtual void Play_FindsALane02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FindsALane02);
	}
	
	 public virtual void Play_FindsALane03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (FindsALane03);
	}
	
	 public virtual void Play_GetsABlock01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (GetsABlock01);
	}
	
	 public virtual void Play_GetsABlock02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (GetsABlock02);
	}
	
	 public virtual void Play_GetsABlock03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (GetsABlock03);
	}	
	
	 public virtual void Play_HeCouldGo01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HeCouldGo01);
	}
	
	 public virtual void Play_HeCouldGo02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HeCouldGo02);
	}
	
	 public virtual void Play_HeCouldGo03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HeCouldGo03);
	}	
	
	 public virtual void Play_HesGonnaScore01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HesGonnaScore01);
	}
	
	 public virtual void Play_HesGonnaScore02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HesGonnaScore02);
	}
	
	 public virtual void Play_HesGonnaScore03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (HesGonnaScore03);
	}
	
	 public virtual void Play_NiceReturn01 ()
	{		
		// Untimed line: it plays even during a cooldown and does not restart the timer, so a timed
		// line can start right after it.
		audioS.PlayOneShot (NiceReturn01);
	}
	
	 public virtual void Play_NiceReturn02 ()
	{		
		audioS.PlayOneShot (NiceReturn02);
	}	
	
	 public virtual void Play_NiceReturn03 ()
	{		
		audioS.PlayOneShot (NiceReturn03);
	}
	
	 public virtual void Play_NiceRun01 ()
	{		
		audioS.PlayOneShot (NiceRun01);
	}
	
	 public virtual void Play_NiceRun02 ()
	{		
		audioS.PlayOneShot (NiceRun02);
	}	
	
	 /// <summary>
	 /// Timed again, like the methods above the NiceReturn group.
	 /// </summary>
	 public virtual void Play_Oops01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Oops01);
	}
	
	 public virtual void Play_Oops02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Oops02);
	}
	
	 public virtual void Play_Oops03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Oops03);
	}
	
	 public virtual void Play_PastMidField01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (PastMidField01);
	}
	
	 public virtual void Play_PastMidField02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (PastMidField02);
	}
	
	 public virtual void Play_PastMidField03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (PastMidField03);
	}
	
	 /// <summary>
	 /// Untimed, like the NiceReturn and NiceRun methods.
	 /// </summary>
	 public virtual void Play_PoorEffort01 ()
	{		
		audioS.PlayOneShot (PoorEffort01);
	}
	
	 public virtual void Play_PoorEffort02 ()
	{		
		audioS.PlayOneShot (PoorEffort02);
	}	
	
	 public virtual void Play_PoorEffort03 ()
	{		
		audioS.PlayOneShot (PoorEffort03);
	}
	
	 /// <summary>
	 /// Untimed; it neither checks nor restarts the cooldown.
	 /// </summary>
	 public virtual void Play_Safety01 ()
	{		
		audioS.PlayOneShot (Safety01);
	}
	
	 public virtual void Play_Safety02 ()
	{		
		audioS.PlayOneShot (Safety02);
	}	
	
	 public virtual void Play_Safety03 ()
	{		
		audioS.PlayOneShot (Safety03);
	}	

	
	 /// <summary>
	 /// The timed gate resumes here and covers the ShedsATackle, Spins, ToTheFifty and ToTheTwenty
	 /// methods.
	 /// </summary>
	 public virtual void Play_ShedsATackle01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ShedsATackle01);
	}
	
	 public virtual void Play_ShedsATackle02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ShedsATackle02);
	}
	
	 public virtual void Play_ShedsATackle03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ShedsATackle03);
	}	
	
	 public virtual void Play_Spins01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Spins01);
	}
	
	 public virtual void Play_Spins02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Spins02);
	}
	
	 public virtual void Play_Spins03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (Spins03);
	}	
	
	 public virtual void Play_ToTheFifty01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheFifty01);
	}
	
	 public virtual void Play_ToTheFifty02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheFifty02);
	}
	
	 public virtual void Play_ToTheFifty03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheFifty03);
	}

	 public virtual void Play_ToTheTwenty01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheTwenty01);
	}
	
	 public virtual void Play_ToTheTwenty02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheTwenty02);
	}
	
	 public virtual void Play_ToTheTwenty03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (ToTheTwenty03);
	}	

	 /// <summary>
	 /// Untimed, so a Touchdown line can overlap or follow any other line without waiting.
	 /// </summary>
	 public virtual void Play_Touchdown01 ()
	{		
		audioS.PlayOneShot (Touchdown01);
	}
	
	 public virtual void Play_Touchdown02 ()
	{		
		audioS.PlayOneShot (Touchdown02);
	}	
	
	 public virtual void Play_Touchdown03 ()
	{		
		audioS.PlayOneShot (Touchdown03);
	}
	
	 /// <summary>
	 /// There are four UhOh takes, and all four are timed.
	 /// </summary>
	 public virtual void Play_UhOh01 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (UhOh01);
	}
	
	 public virtual void Play_UhOh02 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (UhOh02);
	}
	
	 public virtual void Play_UhOh03 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (UhOh03);
	}
	
	 public virtual void Play_UhOh04 ()
	{				
		if (timer > 0) return; RestartTimer ();
		audioS.PlayOneShot (UhOh04);
	}
	
	 public virtual void Play_FieldsTheKick ()
	{
		// Unity's integer Random.Range excludes its maximum, so rand is 0 to 6 and each of the
		// seven takes has a 1 in 7 chance. If the cooldown is running, the chosen method drops the
		// call and the pick is not retried.
		int rand = Random.Range (0, 7);
		
		if (rand == 0) {
			Play_FieldsTheKick01 ();
		}
		else if (rand == 1) {
			Play_FieldsTheKick02 ();
		}
		else if (rand == 2) {
			Play_FieldsTheKick03 ();
		}
		else if (rand == 3) {
			Play_FieldsTheKick04 ();
		}
		else if (rand == 4) {
			Play_FieldsTheKick05 ();
		}
		else if (rand == 5) {
			Play_FieldsTheKick06 ();
		}
		else if (rand == 6) {
			Play_FieldsTheKick07 ();
		}
	}
	
	 public virtual void Play_FindsALane ()
	{
		// Values 0 to 5: the three FindsALane takes and the three GetsABlock takes each get 1 in
		// 6, so each group is chosen half the time.
		int rand = Random.Range (0, 6);
		
		if (rand == 0) {
			Play_FindsALane01 ();
		}
		else if (rand == 1) {
			Play_FindsALane02 ();
		}
		else if (rand == 2) {
			Play_FindsALane03 ();
		}
		else if (rand == 3) {
			Play_GetsABlock01 ();
		}
		else if (rand == 4) {
			Play_GetsABlock02 ();
		}
		else if (rand == 5) {
			Play_GetsABlock03 ();
		}
	}	
	
	 public virtual void Play_UhOh ()
	{
		// Values 0 to 3 cover the four UhOh takes equally.
		int rand = Random.Range (0, 4);
		
		if (rand == 0) {
			Play_UhOh01 ();
		}
		else if (rand == 1) {
			Play_UhOh02 ();
		}
		else if (rand == 2) {
			Play_UhOh03 ();
		}
		else if (rand == 3) {
			Play_UhOh04 ();
		}
	}		
	
	 public virtual void Play_ClockIsTicking ()
	{
		// Values 0 to 4 cover the five ClockIsTicking takes equally.
		int rand = Random.Range (0, 5);
		
		if (rand == 0) {
			Play_ClockIsTicking01 ();
		}
		else if (rand == 1) {
			Play_ClockIsTicking02 ();
		}
		else if (rand == 2) {
			Play_ClockIsTicking03 ();
		}
		else if (rand == 3) {
			Play_ClockIsTicking04 ();
		}	
		else if (rand == 4) {
			Play_ClockIsTicking05 ();
		}
	}		
	
	 public virtual void Play_Oops ()
	{
		// Values 0 to 2; the same one-in-three pattern is used by Spins, Touchdown, PoorEffort,
		// Safety, BreaksATackle and ShedsATackle.
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_Oops01 ();
		}
		else if (rand == 1) {
			Play_Oops02 ();
		}
		else if (rand == 2) {
			Play_Oops03 ();
		}
	}
	
	 public virtual void Play_Spins ()
	{
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_Spins01 ();
		}
		else if (rand == 1) {
			Play_Spins02 ();
		}
		else if (rand == 2) {
			Play_Spins03 ();
		}
	}
	
	 public virtual void Play_Touchdown ()
	{
		// Touchdown takes are untimed, so whichever one is picked always plays.
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_Touchdown01 ();
		}
		else if (rand == 1) {
			Play_Touchdown02 ();
		}
		else if (rand == 2) {
			Play_Touchdown03 ();
		}
	}
	
	 public virtual void Play_NiceReturn ()
	{
		// Eight values over four clips give uneven weights. NiceReturn02 comes from 1, 6 and 7 (3
		// in 8), NiceReturn01 from 0 and 5 (2 in 8), NiceRun02 from 3 and 4 (2 in 8), and
		// NiceRun01 only from 2 (1 in 8). None of them is timed.
		int rand = Random.Range (0, 8);
		
		if (rand == 0) {
			Play_NiceReturn01 ();
		}
		else if (rand == 1) {
			Play_NiceReturn02 ();
		}
		else if (rand == 2) {
			Play_NiceRun01 ();
		}
		else if (rand == 3) {
			Play_NiceRun02 ();
		}		
		else if (rand == 4) {
			Play_NiceRun02 ();
		}
		else if (rand == 5) {
			Play_NiceReturn01 ();
		}
		else if (rand == 6) {
			Play_NiceReturn02 ();
		}
		else if (rand == 7) {
			Play_NiceReturn02 ();
		}		
	}
	
	 public virtual void Play_PoorEffort ()
	{
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_PoorEffort01 ();
		}
		else if (rand == 1) {
			Play_PoorEffort02 ();
		}
		else if (rand == 2) {
			Play_PoorEffort03 ();
		}
	}	
	
	 public virtual void Play_Safety ()
	{
		// Untimed like the Safety takes it calls, so the pick is never dropped.
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_Safety01 ();
		}
		else if (rand == 1) {
			Play_Safety02 ();
		}
		else if (rand == 2) {
			Play_Safety03 ();
		}
	}	
	
	 public virtual void Play_BreaksATackle ()
	{
		// Picks a BreaksATackle take only; the BreaksFree methods are reached only by direct
		// calls.
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_BreaksATackle01 ();
		}
		else if (rand == 1) {
			Play_BreaksATackle02 ();
		}
		else if (rand == 2) {
			Play_BreaksATackle03 ();
		}
	}		
	
	 public virtual void Play_ShedsATackle ()
	{
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			Play_ShedsATackle01 ();
		}
		else if (rand == 1) {
			Play_ShedsATackle02 ();
		}
		else if (rand == 2) {
			Play_ShedsATackle03 ();
		}
	}		
	
	 public virtual void Play_CrossedTheFifty ()
	{
		// Nine values over three groups of three: 0 to 2 give CrossedTheFifty, 3 to 5 give
		// PastMidField, and 6 to 8 give ToTheFifty, so each group has a 1 in 3 chance. All of them
		// are timed.
		int rand = Random.Range (0, 9);
		if (rand == 0) {
			Play_CrossedTheFifty01 ();
		}
		else if (rand == 1) {
			Play_CrossedTheFifty02 ();
		}
		else if (rand == 2) {
			Play_CrossedTheFifty03 ();
		}	
		else if (rand == 3) {
			Play_PastMidField01 ();
		}
		else if (rand == 4) {
			Play_PastMidField02 ();
		}
		else if (rand == 5) {
			Play_PastMidField03 ();
		}	
		else if (rand == 6) {
			Play_ToTheFifty01 ();
		}
		else if (rand == 7) {
			Play_ToTheFifty02 ();
		}
		else if (rand == 8) {
			Play_ToTheFifty03 ();
		}			
	}	
	
	 public virtual void Play_ToTheTwenty ()
	{
		// Twelve values over four groups of three: 0 to 2 give ToTheTwenty, 3 to 5 AndHesGone, 6
		// to 8 HeCouldGo, and 9 to 11 HesGonnaScore, so each group has a 1 in 4 chance, subject to
		// the cooldown.
		int rand = Random.Range (0, 12);
		if (rand == 0) {
			Play_ToTheTwenty01 ();
		}
		else if (rand == 1) {
			Play_ToTheTwenty02 ();
		}
		else if (rand == 2) {
			Play_ToTheTwenty03 ();
		}	
		else if (rand == 3) {
			Play_AndHesGone01 ();
		}
		else if (rand == 4) {
			Play_AndHesGone02 ();
		}
		else if (rand == 5) {
			Play_AndHesGone03 ();
		}	
		else if (rand == 6) {
			Play_HeCouldGo01 ();
		}
		else if (rand == 7) {
			Play_HeCouldGo02 ();
		}
		else if (rand == 8) {
			Play_HeCouldGo03 ();
		}
		else if (rand == 9) {
			Play_HesGonnaScore01 ();
		}
		else if (rand == 10) {
			Play_HesGonnaScore02 ();
		}
		else if (rand == 11) {
			Play_HesGonnaScore03 ();
		}
	}	
}
