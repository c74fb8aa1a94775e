/*
 * Snapshots the lifetime match totals and per-match bests that Stat.Persist accumulates in
 * PlayerPrefs. Every key is read once, in the constructor, so later writes by Persist show up only
 * in a newly made instance.
 */
using UnityEngine;

[System.Serializable]
public class LifeTimeStatData
{
	public int totalWins;
	public int totalLosses;
	public int totalForfeits;
	public int totalPoints;
	public int totalAtt;
	public int totalTds;
	public int total50to99;
	public int total20to49;
	public int total0to19;
	public int totalSaf;
	
	public int highestPoints;
	public int highestAtt;
	public int highestTds;
	public int highest50to99;
	public int highest20to49;
	public int highest0to19;
	public int highestSaf;
	
	public LifeTimeStatData()
	{
		// PlayerPrefs.GetInt returns 0 for a key never written, so a fresh install reads as all
		// zeros. Each key string must match the one Stat.Persist writes.
		totalWins = PlayerPrefs.GetInt("totalWins");
		totalLosses = PlayerPrefs.GetInt("totalLosses");
		totalForfeits = PlayerPrefs.GetInt("totalForfeits");
		totalPoints = PlayerPrefs.GetInt("totalPoints");
		totalAtt = PlayerPrefs.GetInt("totalAtt");
		totalTds = PlayerPrefs.GetInt("totalTds");
		total50to99 = PlayerPrefs.GetInt("total50to99");
		total20to49 = PlayerPrefs.GetInt("total20to49");
		total0to19 = PlayerPrefs.GetInt("total0to19");
		totalSaf = PlayerPrefs.GetInt("totalSaf");
		
		highestPoints = PlayerPrefs.GetInt("highestPoints");
		highestAtt = PlayerPrefs.GetInt("highestAtt");
		highestTds = PlayerPrefs.GetInt("highestTds");
		highest50to99 = PlayerPrefs.GetInt("highest50to99");
		highest20to49 = PlayerPrefs.GetInt("highest20to49");
		highest0to19 = PlayerPrefs.GetInt("highest0to19");
		highestSaf = PlayerPrefs.GetInt("highestSaf");
	}
}
