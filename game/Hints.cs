/*
 * Shows one gameplay tip in a GUI box. Start picks the tip index, caches the converted box rect
 * and sizes the hint font, then OnGUI draws the cached text on every GUI pass.
 */
using UnityEngine;
using System;

[Serializable]
public class Hints : MonoBehaviour{

	public GUISkin guiSkin;
	public Rect hintBox;
	private Rect hintBoxNormalized;
	public bool generateNewHint;
	
	private string[] hints = new string[] {
			"TIP:\n Powerful blockers knock down defenders",
			"TIP:\n Power helps you break tackles",
			"TIP:\n Follow your blocks",
			"TIP:\n Identify unbalanced defenses",
			
			"TIP:\n Equipment transfers to all new players",
			"TIP:\n Powerful blockers hold blocks longer",
			
			"TIP:\n Powerful blockers knock down defenders",
			"TIP:\n Upgrade your blockers to help knock down defenders",
			"TIP:\n Check the upgrade screens for daily sales",
			
			"TIP:\n You can change your team name in the customize screen",
			
			"TIP:\n Agility increases returner movement and acceleration",
			"TIP:\n Size helps blockers take up space and make blocks",
			"TIP:\n You can get new fields in the customize screen",
			
			"TIP:\n Play on Sundays for doubled prizes!",
			"TIP:\n All prizes and bonuses are doubled on Sundays!",
			
			"TIP:\n Purchased powerups apply to all games forever!",
			"TIP:\n Purchase a box office to double all your cash earnings forever!",
			
			"TIP:\n Play everyday for daily cash bonuses",
			
			"TIP:\n You can get new jerseys in the customize screen",
			"TIP:\n You can get new colors in the customize screen",
			
			"TIP:\n Keep your speed up to help break tackles",
			
			"TIP:\n Collect stars to unlock new tournaments",
			
			"TIP:\n Watch replays by enabling them in settings"
	};
	/// <summary>
	/// Static, so one index is shared by every Hints instance and kept across scenes; an instance
	/// with generateNewHint off shows the last chosen tip, or the first tip if none has been picked
	/// yet.
	/// </summary>
	[NonSerialized]
	private static int hintNum;
	
	private string hintTxt = "";
	
	void Start(){
		hintBoxNormalized = Utils.Normalize(hintBox);
		
		// Integer Random.Range excludes its upper bound, so this gives 0 to hints.Length - 1.
		if(generateNewHint)
			hintNum = UnityEngine.Random.Range(0, hints.Length);
		
		hintTxt = hints[hintNum];
		
		// The font scales with screen width: 1080 pixels gives 48.6, which the cast truncates to
		// 48.
		guiSkin.GetStyle("hint").fontSize = (int)(0.045f * Screen.width);
	}
	
	void OnGUI(){
		GUI.skin = guiSkin;
		
		GUI.Box(hintBoxNormalized, hintTxt+"", GUI.skin.GetStyle("hint"));
	}
}
