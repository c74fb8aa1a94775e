/*
 * Shows a career statistics screen: Start reads the lifetime totals once, turns them into caption
 * strings, a win percentage and per-game averages, sizes the skin's fonts to the screen width, and
 * converts every layout rectangle through Utils.Normalize. OnGUI then draws a header group and a
 * stats table group from those cached strings. Until the stats are bought, a purchase box with a
 * price button is drawn in the table group; a successful spend stores a flag in MyPrefs, hides the
 * box and plays two sounds from a coroutine, while a failed spend opens a popup asking for more
 * cash.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LifeTimeStats : MonoBehaviour
{
	/// <summary>
	/// Preference key whose stored value 0 keeps the purchase box showing; it is written as 1 after
	/// a successful purchase.
	/// </summary>
	public static string STATS_PURCHASED_KEY = "PURCHASED_STATS";

	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect areaMid;

	private Rect areaMidNormalized;

	public Rect areaMidGames;

	private Rect areaMidGamesNormalized;

	public Rect wonOrLostBox;

	private Rect wonOrLostBoxNorm;

	private string wonOrLostTxt;

	public Rect descBG;

	private Rect descBGNorm;

	public Rect descBox;

	private Rect descBoxNorm;

	private string descTxt;

	public Rect purchaseBox;

	private Rect purchaseBoxNorm;

	private string purchaseBoxTxt;

	public Rect purchaseButtonBox;

	private Rect purchaseButtonBoxNorm;

	private string purchaseButtonTxt;

	/// <summary>
	/// Price charged by the purchase button, set to 3500 in the constructor and shown as the button
	/// caption.
	/// </summary>
	private int purchaseButtonCost;

	/// <summary>
	/// Set in Start when the purchase flag is 0 and cleared after a successful purchase; gates both
	/// the purchase box and its button.
	/// </summary>
	private bool showPurchaseBox;

	public Rect columnNamesBgBox;

	private Rect columnNamesBgBoxNorm;

	public Rect columnNamesTotalLblBox;

	private Rect columnNamesTotalLblBoxNorm;

	private string columnNamesTotalTxt;

	public Rect columnNamesAvgLblBox;

	private Rect columnNamesAvgLblBoxNorm;

	private string columnNamesAvgTxt;

	public Rect columnNamesHighLblBox;

	private Rect columnNamesHighLblBoxNorm;

	private string columnNamesHighTxt;

	public Rect pointsLblBox;

	private Rect pointsLblBoxNorm;

	private string pointsLblTxt;

	public Rect attemptsLblBox;

	private Rect attemptsLblBoxNorm;

	private string attemptsLblTxt;

	public Rect tdsLblBox;

	private Rect tdsLblBoxNorm;

	private string tdsLblTxt;

	public Rect midfieldsLblBox;

	private Rect midfieldsLblBoxNorm;

	private string midfieldsLblTxt;

	public Rect decentLblBox;

	private Rect decentLblBoxNorm;

	private string decentLblTxt;

	public Rect poorLblBox;

	private Rect poorLblBoxNorm;

	private string poorLblTxt;

	public Rect safetyLblBox;

	private Rect safetyLblBoxNorm;

	private string safetyLblTxt;

	public Rect pointsBox;

	private Rect pointsBoxNorm;

	private string pointsTxt;

	public Rect pointsAvgBox;

	private Rect pointsAvgBoxNorm;

	private string pointsAvgTxt;

	public Rect pointsHighBox;

	private Rect pointsHighBoxNorm;

	private string pointsHighTxt;

	public Rect attemptsBox;

	private Rect attemptsBoxNorm;

	private string attemptsTxt;

	public Rect attemptsAvgBox;

	private Rect attemptsAvgBoxNorm;

	private string attemptsAvgTxt;

	public Rect attemptsHighBox;

	private Rect attemptsHighBoxNorm;

	private string attemptsHighTxt;

	public Rect tdsBox;

	private Rect tdsBoxNorm;

	private string tdsTxt;

	public Rect tdsAvgBox;

	private Rect tdsAvgBoxNorm;

	private string tdsAvgTxt;

	public Rect tdsHighBox;

	private Rect tdsHighBoxNorm;

	private string tdsHighTxt;

	public Rect midfieldsBox;

	private Rect midfieldsBoxNorm;

	private string midfieldsTxt;

	public Rect midfieldsAvgBox;

	private Rect midfieldsAvgBoxNorm;

	private string midfieldsAvgTxt;

	public Rect midfieldsHighBox;

	private Rect midfieldsHighBoxNorm;

	private string midfieldsHighTxt;

	public Rect decentBox;

	private Rect decentBoxNorm;

	private string decentTxt;

	public Rect decentAvgBox;

	private Rect decentAvgBoxNorm;

	private string decentAvgTxt;

	public Rect decentHighBox;

	private Rect decentHighBoxNorm;

	private string decentHighTxt;

	public Rect poorBox;

	private Rect poorBoxNorm;

	private string poorTxt;

	public Rect poorAvgBox;

	private Rect poorAvgBoxNorm;

	private string poorAvgTxt;

	public Rect poorHighBox;

	private Rect poorHighBoxNorm;

	private string poorHighTxt;

	public Rect safetyBox;

	private Rect safetyBoxNorm;

	private string safetyTxt;

	public Rect safetyAvgBox;

	private Rect safetyAvgBoxNorm;

	private string safetyAvgTxt;

	public Rect safetyHighBox;

	private Rect safetyHighBoxNorm;

	private string safetyHighTxt;

	private string gamesTxt;

	private GameVars gameVars;

	private Credit credit;

	/// <summary>
	/// Seconds added each frame in Update while the component is active.
	/// </summary>
	private float secondsAlive;

	public LifeTimeStats()
	{
		purchaseButtonCost = 3500;
	}

	public virtual void Start()
	{
		// Each authored rectangle gets a pixel copy here, and OnGUI draws only the copies, so
		// later edits to the authored rectangles have no effect except for the four column header
		// rectangles refreshed in Update.
		areaNormalized = Utils.Normalize(area);
		areaMidNormalized = Utils.Normalize(areaMid);
		areaMidGamesNormalized = Utils.Normalize(areaMidGames);
		wonOrLostBoxNorm = Utils.Normalize(wonOrLostBox);
		descBGNorm = Utils.Normalize(descBG);
		descBoxNorm = Utils.Normalize(descBox);
		purchaseBoxNorm = Utils.Normalize(purchaseBox);
		purchaseButtonBoxNorm = Utils.Normalize(purchaseButtonBox);
		pointsLblBoxNorm = Utils.Normalize(pointsLblBox);
		pointsBoxNorm = Utils.Normalize(pointsBox);
		pointsAvgBoxNorm = Utils.Normalize(pointsAvgBox);
		pointsHighBoxNorm = Utils.Normalize(pointsHighBox);
		columnNamesBgBoxNorm = Utils.Normalize(columnNamesBgBox);
		columnNamesTotalLblBoxNorm = Utils.Normalize(columnNamesTotalLblBox);
		columnNamesAvgLblBoxNorm = Utils.Normalize(columnNamesAvgLblBox);
		columnNamesHighLblBoxNorm = Utils.Normalize(columnNamesHighLblBox);
		attemptsLblBoxNorm = Utils.Normalize(attemptsLblBox);
		attemptsBoxNorm = Utils.Normalize(attemptsBox);
		attemptsAvgBoxNorm = Utils.Normalize(attemptsAvgBox);
		attemptsHighBoxNorm = Utils.Normalize(attemptsHighBox);
		tdsLblBoxNorm = Utils.Normalize(tdsLblBox);
		tdsBoxNorm = Utils.Normalize(tdsBox);
		tdsAvgBoxNorm = Utils.Normalize(tdsAvgBox);
		tdsHighBoxNorm = Utils.Normalize(tdsHighBox);
		midfieldsLblBoxNorm = Utils.Normalize(midfieldsLblBox);
		midfieldsBoxNorm = Utils.Normalize(midfieldsBox);
		midfieldsAvgBoxNorm = Utils.Normalize(midfieldsAvgBox);
		midfieldsHighBoxNorm = Utils.Normalize(midfieldsHighBox);
		decentLblBoxNorm = Utils.Normalize(decentLblBox);
		decentBoxNorm = Utils.Normalize(decentBox);
		decentAvgBoxNorm = Utils.Normalize(decentAvgBox);
		decentHighBoxNorm = Utils.Normalize(decentHighBox);
		poorLblBoxNorm = Utils.Normalize(poorLblBox);
		poorBoxNorm = Utils.Normalize(poorBox);
		poorAvgBoxNorm = Utils.Normalize(poorAvgBox);
		poorHighBoxNorm = Utils.Normalize(poorHighBox);
		safetyLblBoxNorm = Utils.Normalize(safetyLblBox);
		safetyBoxNorm = Utils.Normalize(safetyBox);
		safetyAvgBoxNorm = Utils.Normalize(safetyAvgBox);
		safetyHighBoxNorm = Utils.Normalize(safetyHighBox);
		// Requires an object named GameVars carrying both GameVars and Credit components; the
		// Credit component pays for the stats purchase.
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		credit = (Credit)((Component)gameVars).GetComponent(typeof(Credit));
		// The totals are read once per Start, so every caption built below stays fixed while this
		// screen is open.
		LifeTimeStatData lifeTimeStatData = new LifeTimeStatData();
		string winPctTxt = string.Empty;
		// With at least one win the game count is also at least one, so the division below can't
		// be by zero.
		if (lifeTimeStatData.totalWins > 0)
		{
			float winRatio = lifeTimeStatData.totalWins * 1f / ((lifeTimeStatData.totalWins + lifeTimeStatData.totalLosses + lifeTimeStatData.totalForfeits) * 1f);
			// Rounds to two decimals before formatting, so the third printed digit is always 0: 2
			// wins in 3 games gives 0.6667, rounded to 0.67, printed as ".670".
			float winPct = Mathf.Round(winRatio * 100f) / 100f;
			// Written with three decimals and the leading zero dropped in baseball style, so 0.75
			// becomes ".750" and 1 becomes "1.000".
			winPctTxt = Regex.Replace(winPct.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), "^0\\.", ".");
		}
		else
		{
			// Unlike the formatted path, this text keeps its leading zero.
			winPctTxt = "0.000";
		}
		// Games played is wins plus losses plus forfeits; the same sum divides each average in
		// GetAvg.
		descTxt = (lifeTimeStatData.totalWins + lifeTimeStatData.totalLosses + lifeTimeStatData.totalForfeits) + " GAMES";
		purchaseBoxTxt = "SEE YOUR TOTALS, AVERAGES & HIGHS\nFROM ALL " + (lifeTimeStatData.totalWins + lifeTimeStatData.totalLosses + lifeTimeStatData.totalForfeits) + " GAMES!\n";
		// The run of spaces pads WIN PCT along the first line of the Games box, with losses and
		// forfeits on the lines below.
		gamesTxt = "WINS: " + lifeTimeStatData.totalWins + "                       WIN PCT: " + winPctTxt + "\nLOSSES: " + lifeTimeStatData.totalLosses + "\nFORFEITS: " + lifeTimeStatData.totalForfeits;
		// The n0 format adds the current culture's group separator, so 3500 shows as "$3,500"
		// under an English culture.
		purchaseButtonTxt = "$" + purchaseButtonCost.ToString("n0");
		// Any stored value other than 0 counts as purchased and leaves the box hidden.
		if (MyPrefs.GetInt(STATS_PURCHASED_KEY, false) == 0)
		{
			showPurchaseBox = true;
		}
		wonOrLostTxt = "CAREER STATS";
		pointsLblTxt = "POINTS:";
		attemptsLblTxt = "RETURNS:";
		tdsLblTxt = "TOUCHDOWNS:";
		midfieldsLblTxt = "50 - 99 YDS:";
		decentLblTxt = "20 - 49 YDS:";
		poorLblTxt = "0 - 19 YDS:";
		safetyLblTxt = "SAFETIES:";
		pointsTxt = lifeTimeStatData.totalPoints.ToString();
		// Each stat gets three cells: the lifetime total, the per-game average from GetAvg, and
		// the stored highest value.
		pointsAvgTxt = GetAvg(lifeTimeStatData.totalPoints, lifeTimeStatData);
		pointsHighTxt = lifeTimeStatData.highestPoints.ToString();
		attemptsTxt = lifeTimeStatData.totalAtt.ToString();
		attemptsAvgTxt = GetAvg(lifeTimeStatData.totalAtt, lifeTimeStatData);
		attemptsHighTxt = lifeTimeStatData.highestAtt.ToString();
		tdsTxt = lifeTimeStatData.totalTds.ToString();
		tdsAvgTxt = GetAvg(lifeTimeStatData.totalTds, lifeTimeStatData);
		tdsHighTxt = lifeTimeStatData.highestTds.ToString();
		midfieldsTxt = lifeTimeStatData.total50to99.ToString();
		midfieldsAvgTxt = GetAvg(lifeTimeStatData.total50to99, lifeTimeStatData);
		midfieldsHighTxt = lifeTimeStatData.highest50to99.ToString();
		decentTxt = lifeTimeStatData.total20to49.ToString();
		decentAvgTxt = GetAvg(lifeTimeStatData.total20to49, lifeTimeStatData);
		decentHighTxt = lifeTimeStatData.highest20to49.ToString();
		poorTxt = lifeTimeStatData.total0to19.ToString();
		poorAvgTxt = GetAvg(lifeTimeStatData.total0to19, lifeTimeStatData);
		poorHighTxt = lifeTimeStatData.highest0to19.ToString();
		safetyTxt = lifeTimeStatData.totalSaf.ToString();
		safetyAvgTxt = GetAvg(lifeTimeStatData.totalSaf, lifeTimeStatData);
		safetyHighTxt = lifeTimeStatData.highestSaf.ToString();
		// Font sizes follow screen width and are truncated: at 720 wide, 0.045 × 720 = 32.4
		// becomes 32. They are set on the styles inside the assigned skin.
		guiSkin.GetStyle("TeamName").fontSize = (int)(0.095f * Screen.width);
		guiSkin.GetStyle("Earning").fontSize = (int)(0.075f * Screen.width);
		guiSkin.GetStyle("LabelEarning").fontSize = (int)(0.055f * Screen.width);
		guiSkin.GetStyle("TotalEarnings").fontSize = (int)(0.075f * Screen.width);
		guiSkin.GetStyle("stat").fontSize = (int)(0.045f * Screen.width);
		guiSkin.GetStyle("LabelStat").fontSize = (int)(0.045f * Screen.width);
		// The box style is the default one used for the CAREER STATS heading in OnGUI, hence its
		// large size.
		guiSkin.GetStyle("box").fontSize = (int)(0.155f * Screen.width);
		guiSkin.GetStyle("Desc").fontSize = (int)(0.055f * Screen.width);
		guiSkin.GetStyle("Games").fontSize = (int)(0.055f * Screen.width);
		guiSkin.GetStyle("PurchaseBox").fontSize = (int)(0.035f * Screen.width);
		guiSkin.GetStyle("PurchaseButton").fontSize = (int)(0.055f * Screen.width);
	}

	public virtual void UpdateCredits()
	{
	}

	public virtual void Update()
	{
		secondsAlive += Time.deltaTime;
		// Only the four column header rectangles are recomputed every frame, so runtime changes to
		// them show up; all other rectangles keep their Start values.
		columnNamesBgBoxNorm = Utils.Normalize(columnNamesBgBox);
		columnNamesTotalLblBoxNorm = Utils.Normalize(columnNamesTotalLblBox);
		columnNamesAvgLblBoxNorm = Utils.Normalize(columnNamesAvgLblBox);
		columnNamesHighLblBoxNorm = Utils.Normalize(columnNamesHighLblBox);
	}

	/// <summary>
	/// Draws in two groups; each rectangle inside a group is positioned relative to that group's
	/// corner, not the screen.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.BeginGroup(areaNormalized);
		GUI.Box(wonOrLostBoxNorm, wonOrLostTxt);
		GUI.Box(descBGNorm, string.Empty);
		GUI.Box(descBoxNorm, descTxt, "Desc");
		GUI.Box(areaMidGamesNormalized, gamesTxt, "Games");
		GUI.EndGroup();
		// This second group stays open through the purchase box and button, so their rectangles
		// are also relative to areaMid.
		GUI.BeginGroup(areaMidNormalized);
		GUI.Box(columnNamesBgBoxNorm, string.Empty, "LabelStat");
		GUI.Box(columnNamesTotalLblBoxNorm, "TOTAL", "LabelColumn");
		GUI.Box(columnNamesAvgLblBoxNorm, "AVG", "LabelColumn");
		GUI.Box(columnNamesHighLblBoxNorm, "HIGH", "LabelColumn");
		GUI.Box(pointsLblBoxNorm, pointsLblTxt, "LabelStat");
		GUI.Box(attemptsLblBoxNorm, attemptsLblTxt, "LabelStat");
		GUI.Box(tdsLblBoxNorm, tdsLblTxt, "LabelStat");
		GUI.Box(midfieldsLblBoxNorm, midfieldsLblTxt, "LabelStat");
		GUI.Box(decentLblBoxNorm, decentLblTxt, "LabelStat");
		GUI.Box(poorLblBoxNorm, poorLblTxt, "LabelStat");
		GUI.Box(safetyLblBoxNorm, safetyLblTxt, "LabelStat");
		GUI.Box(pointsBoxNorm, pointsTxt, "Stat");
		GUI.Box(pointsAvgBoxNorm, pointsAvgTxt, "Stat");
		GUI.Box(pointsHighBoxNorm, pointsHighTxt, "Stat");
		GUI.Box(attemptsBoxNorm, attemptsTxt, "Stat");
		GUI.Box(attemptsAvgBoxNorm, attemptsAvgTxt, "Stat");
		GUI.Box(attemptsHighBoxNorm, attemptsHighTxt, "Stat");
		GUI.Box(tdsBoxNorm, tdsTxt, "Stat");
		GUI.Box(tdsAvgBoxNorm, tdsAvgTxt, "Stat");
		GUI.Box(tdsHighBoxNorm, tdsHighTxt, "Stat");
		GUI.Box(midfieldsBoxNorm, midfieldsTxt, "Stat");
		GUI.Box(midfieldsAvgBoxNorm, midfieldsAvgTxt, "Stat");
		GUI.Box(midfieldsHighBoxNorm, midfieldsHighTxt, "Stat");
		GUI.Box(decentBoxNorm, decentTxt, "Stat");
		GUI.Box(decentAvgBoxNorm, decentAvgTxt, "Stat");
		GUI.Box(decentHighBoxNorm, decentHighTxt, "Stat");
		GUI.Box(poorBoxNorm, poorTxt, "Stat");
		GUI.Box(poorAvgBoxNorm, poorAvgTxt, "Stat");
		GUI.Box(poorHighBoxNorm, poorHighTxt, "Stat");
		GUI.Box(safetyBoxNorm, safetyTxt, "Stat");
		GUI.Box(safetyAvgBoxNorm, safetyAvgTxt, "Stat");
		GUI.Box(safetyHighBoxNorm, safetyHighTxt, "Stat");
		if (showPurchaseBox)
		{
			GUI.Box(purchaseBoxNorm, purchaseBoxTxt, "PurchaseBox");
			// The purchase flow runs only on the frame the button is clicked, and only while the
			// box is still shown.
			if (GUI.Button(purchaseButtonBoxNorm, RuntimeServices.op_Addition(purchaseButtonTxt, string.Empty), "PurchaseButton"))
			{
				GameObject.Find("MenuSounds").SendMessage("Play_select");
				// On success the flag is stored, the box hidden so the button can't be pressed
				// again, the sounds started and the purchase logged.
				if (credit.SpendCredits(purchaseButtonCost, "stats", "statsDefault"))
				{
					MyPrefs.SetInt(STATS_PURCHASED_KEY, 1, true);
					showPurchaseBox = false;
					StartCoroutine_Auto(PlayPurchasedSounds());
					FlurryAnalytics.Instance().LogEvent("PURCHASED_STATS");
				}
				else
				{
					// Needs an object named PopupBuyCashBox in the scene; it receives the
					// visibility toggle before its title is set.
					GameObject popup = GameObject.Find("PopupBuyCashBox");
					popup.SendMessage("ToggleIsVisible");
					popup.SendMessage("SetTitle", "MORE CASH REQUIRED");
					FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_STATS");
				}
			}
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Returns the total per game, rounded to one decimal, as invariant-culture text that always
	/// has one digit after the point: a total of 7 over 3 games gives 2.333, rounded to 2.3, and a
	/// total of 8 over 4 games gives 2, printed "2" and padded to "2.0".
	/// </summary>
	public virtual string GetAvg(int total, LifeTimeStatData stats)
	{
		string result;
		if (total == 0)
		{
			// A zero total returns before any division, even when no games have been played.
			result = "0.0";
		}
		else
		{
			float games = (float)stats.totalWins + (float)stats.totalLosses + (float)stats.totalForfeits;
			float avg = total / games;
			// Mathf.Round sends exact halves to the even integer, so 4.25 per game (42.5 tenths)
			// shows as 4.2.
			float rounded = Mathf.Round(avg * 10f) / 10f;
			string avgTxt = rounded.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// Whole numbers print with no decimal point, so ".0" is added to keep the column one
			// decimal wide.
			if (rounded % 1 == 0)
			{
				avgTxt += ".0";
			}
			result = avgTxt;
		}
		return result;
	}

	/// <summary>
	/// Started by the successful purchase branch; plays one sound, waits 0.4 seconds of scaled game
	/// time, then plays the second.
	/// </summary>
	public virtual IEnumerator PlayPurchasedSounds()
	{
		GameObject.Find("MenuSounds").SendMessage("Play_light_sabor");
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("MenuSounds").SendMessage("Play_golden_chimes");
	}

	public virtual void Main()
	{
	}
}
