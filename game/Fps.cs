using UnityEngine;
using System;

[Serializable]
public class Fps : MonoBehaviour {
  public float updateInterval				= 0.5f;
  private float accum   				= 0f; // FPS accumulated over the interval
  private int frames  				= 0; // Frames drawn over the interval
  private float timeleft; // Left time for current interval
  
	public void Start()
	{
	if( !GetComponent<GUIText>() )
	{
		print ("FramesPerSecond needs a GUIText component!");
		enabled = false;
		return;
	}
	timeleft = updateInterval;  
	}
	
	public void Update()
	{
		timeleft -= Time.deltaTime;
		// Divides by timeScale over deltaTime so the figure is not skewed by slow motion; a
		// timeScale of 0 shows 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f )
		{
			// display two fractional digits (f2 format)
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
			// The interval restarts at its full length, so any time past the end is dropped.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
