/*
 * Shows a one-time daily bonus popup and credits the player when the stored day differs from
 * today. Start converts the screen-fraction rects to pixels, looks up GameVars, and checks the
 * saved day. If a reward is due, ProcessReward makes the popup visible for OnGUI to draw and then
 * adds the credits through the Credit component on GameVars.
 */
using UnityEngine;
using System.Collections;

public class DailyReward : MonoBehaviour
{
	public GUISkin guiSkin;
	public Texture icon;
	public Rect area;
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;

	private int reward = 850;
	private string txt;
	
	private GameVars gameVars;

	private string LAST_DATE_PREF_KEY = "LAST_DATE";

	private string lastDate;

	private bool isVisible;

	public DailyReward ()
	{
		// The field initializer has already set reward to 850 when this runs, so the text reads
		// "$850 DAILY BONUS COLLECTED!".
		txt = "$" + reward + " DAILY BONUS COLLECTED!";
	}

	public void Start ()
	{
		// Each value is a screen fraction scaled to pixels, minus half the raw fraction width or
		// height; with area.x 0.5, area.width 0.2 and a 1000 px screen, x is 500 - 0.1 = 499.9.
		areaNormalized = new Rect(
			area.x * Screen.width - area.width * 0.5f, 
			area.y * Screen.height - area.height * 0.5f, 
			area.width * Screen.width - area.width * 0.5f, 
			area.height * Screen.height - area.height * 0.5f
			);	

		boxNormalized = new Rect(
			box.x * Screen.width - box.width * 0.5f, 
			box.y * Screen.height - box.height * 0.5f, 
			box.width * Screen.width - box.width * 0.5f, 
			box.height * Screen.height - box.height * 0.5f
			);

		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));

		lastDate = PlayerPrefs.GetString(LAST_DATE_PREF_KEY);

		guiSkin.GetStyle("button").fontSize = (int)(0.055f * Screen.width);

		// Only the two-digit day of the month is stored and compared, so a stored "05" matches the
		// 5th of any month.
		if(lastDate != System.DateTime.Now.ToString("dd"))
		{
			lastDate = System.DateTime.Now.ToString("dd");
			// The day is saved before the returner check, so a day with no returner is still
			// marked as handled.
			PlayerPrefs.SetString(LAST_DATE_PREF_KEY, lastDate);

			// If returner exists, process reward.
			if(FreeAgents.ReternerExists())
			StartCoroutine(ProcessReward());
		}
	}

	public void Update(){}

	public void OnGUI()
	{
		if(isVisible)
		{
			GUI.skin = guiSkin;
			GUI.depth = -2;

			GUI.BeginGroup(areaNormalized);
			// Clicking the bonus button is the only way to hide it.
			if (GUI.Button(boxNormalized, new GUIContent(txt, icon))) isVisible = false;
			GUI.EndGroup();
		}
	}
	
	public IEnumerator ProcessReward ()
	{
		yield return new WaitForSeconds (.1f);
		isVisible = true;
 
		yield return new WaitForSeconds (.5f);
		( (Credit)gameVars.GetComponent(typeof (Credit)) ).AddCredits(reward, "reward", "dailyReward");
	}
}
