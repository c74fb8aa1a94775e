using UnityEngine;

public static class Utils
{
	public static int GetiOSVersion()
	{
		return 0;
	}
	
	/// <summary>
	/// Turns fractional screen coordinates into pixels, with x and y as the centre; e.g. x 0.5 and
	/// width 0.25 on an 800 px screen give 400 - 100 = 300 and a width of 200.
	/// </summary>
	public static Rect Normalize (Rect box)
	{
		return new Rect(box.x*Screen.width-(box.width*Screen.width*0.5f),box.y*Screen.height-(box.height*Screen.height*0.5f),box.width*Screen.width,box.height*Screen.height);
	}
}
