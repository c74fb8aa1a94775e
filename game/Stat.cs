/*
 * Holds one match's outcome and counts, and Persist folds them into the lifetime PlayerPrefs keys
 * that LifeTimeStatData reads back. Each total is read and then written back increased by this
 * match's value. Each highest key is raised only when this match beats it.
 */
using UnityEngine;

[System.Serializable]
public class Stat
{
	public bool won;
	public bool forfeited;
	public int numPoints;
	
	public int numAtt;
	public int numTds;
	public int num50to99;
	public int num20to49;
	public int num0to19;
	public int numSaf;
	
	public virtual void Persist()
	{
		int totalWins = PlayerPrefs.GetInt("totalWins");
		int totalLosses = PlayerPrefs.GetInt("totalLosses");
		int totalForfeits = PlayerPrefs.GetInt("totalForfeits");
		
		int totalPoints = PlayerPrefs.GetInt("totalPoints");
		int totalAtt = PlayerPrefs.GetInt("totalAtt");
		int totalTds = PlayerPrefs.GetInt("totalTds");
		int total50to99 = PlayerPrefs.GetInt("total50to99");
		int total20to49 = PlayerPrefs.GetInt("total20to49");
		int total0to19 = PlayerPrefs.GetInt("total0to19");
		int totalSaf = PlayerPrefs.GetInt("totalSaf");
		
		// Exactly one outcome counter rises per call, and forfeited is checked before won, so a
		// forfeited match counts as neither a win nor a loss.
		if(forfeited)
		{
			PlayerPrefs.SetInt("totalForfeits", totalForfeits + 1);
		}
		else if(won)
		{
			PlayerPrefs.SetInt("totalWins", totalWins + 1);
		}
		else
		{
			PlayerPrefs.SetInt("totalLosses", totalLosses + 1);
		}
		
		PlayerPrefs.SetInt("totalPoints", totalPoints + numPoints);
		PlayerPrefs.SetInt("totalAtt", totalAtt + numAtt);
		PlayerPrefs.SetInt("totalTds", totalTds + numTds);
		PlayerPrefs.SetInt("total50to99", total50to99 + num50to99);
		PlayerPrefs.SetInt("total20to49", total20to49 + num20to49);
		PlayerPrefs.SetInt("total0to19", total0to19 + num0to19);
		PlayerPrefs.SetInt("totalSaf", totalSaf + numSaf);
		
		PersistHighest("highestPoints", numPoints);
		PersistHighest("highestAtt", numAtt);
		PersistHighest("highestTds", numTds);
		PersistHighest("highest50to99", num50to99);
		PersistHighest("highest20to49", num20to49);
		PersistHighest("highest0to19", num0to19);
		PersistHighest("highestSaf", numSaf);
	}
	
	/// <summary>
	/// Keeps a running maximum: with 3 stored, a num of 5 makes the key 5 while a num of 2 leaves
	/// it at 3. A key never set reads 0.
	/// </summary>
	private void PersistHighest(string prefString, int num)
	{
		int highestVal = PlayerPrefs.GetInt(prefString);
		if(num > highestVal)
		{
			PlayerPrefs.SetInt(prefString, num);
		}
	}
}
