using UnityEngine;

public static class Utils
{
	public static int GetiOSVersion()
	{
		return 0;
	}
	
	/// <summary>
	/// Turns fractional screen coordinates into pixels, with x and y as the centre; e.g. x 0.5 on
	/// an 800 px screen gives 400 minus half the given width.
	/// </summary>
	public static Rect Normalize (Rect box)
	{
		Rect rect = default(Rect);
		rect = new Rect(box.x*Screen.width-(box.width*0.5f),box.y*Screen.height-(box.height*0.5f),box.width*Screen.width-(box.width*0.5f),box.height*Screen.height-(box.height*0.5f));
		return rect;
	}
}
