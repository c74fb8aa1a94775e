/*
 * Builds the powerup catalogue and reports which entries the player owns, feeding both lists to a
 * DisplayPowerups component on the same object. Ownership flags and prices live in PlayerPrefs.
 * Start pushes the lists once, and Update repeats that every 0.75 seconds, so ownership changes
 * stored elsewhere show up without an explicit call.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Powerups : MonoBehaviour
{
	[NonSerialized]
	public static string POWERUPS_KEY = "POWERUP_";

	private DisplayPowerups displayPowerups;

	private GameVars gameVars;

	private Credit credit;

	private float displayUpdateFreq = 0.75f;

	private float timer;

	public virtual void Start()
	{
		GameObject gameVarsObject = GameObject.Find("GameVars");
		gameVars = (GameVars)gameVarsObject.GetComponent(typeof(GameVars));
		credit = (Credit)gameVarsObject.GetComponent(typeof(Credit));
		displayPowerups = (DisplayPowerups)this.gameObject.GetComponent(typeof(DisplayPowerups));
		UpdatePowerupsDisplay();
	}

	public virtual void UpdatePowerupsDisplay()
	{
		// If this object has no DisplayPowerups component, nothing is computed.
		if (displayPowerups != null)
		{
			Array ownedPowerups = GetOwnedPowerups();
			Array allPowerups = GetAllPowerups();
			displayPowerups.SetPowerups(ownedPowerups, allPowerups);
		}
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (!(timer < displayUpdateFreq))
		{
			UpdatePowerupsDisplay();
			// The timer is reset to zero rather than reduced by the interval, so the leftover
			// fraction of the last frame is dropped.
			timer = 0f;
		}
	}

	public virtual Array GetOwnedPowerups()
	{
		Array powerups = GetPowerups();
		Array array = new Array();
		for (int i = 0; i < powerups.length; i++)
		{
			// Ownership keys are 1-based while the list is 0-based, so entry 0 is checked as
			// POWERUP_1.
			if (isOwned(i + 1))
			{
				object obj = powerups[i];
				if (!(obj is Powerup))
				{
					obj = RuntimeServices.Coerce(obj, typeof(Powerup));
				}
				Powerup powerup = (Powerup)obj;
				// GetPowerups builds new objects on every call, so setting owned here does not
				// change the entries GetAllPowerups returns.
				powerup.owned = true;
				array.push(powerup);
			}
		}
		return array;
	}

	public virtual Array GetAllPowerups()
	{
		Array powerups = GetPowerups();
		Array array = new Array();
		for (int i = 0; i < powerups.length; i++)
		{
			object obj = powerups[i];
			if (!(obj is Powerup))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Powerup));
			}
			Powerup powerup = (Powerup)obj;
			if (isOwned(i + 1))
			{
				powerup.owned = true;
			}
			array.push(powerup);
		}
		return array;
	}

	public static bool isOwned(int powerupNum)
	{
		// The key is built by string concatenation, so 2 gives POWERUP_2. A key that was never
		// written reads as 0 and counts as not owned.
		return PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(POWERUPS_KEY, string.Empty), powerupNum)) == 1;
	}

	public static Array GetPowerups()
	{
		Array array = new Array();
		Powerup powerup = new Powerup();
		powerup.name = "CHAMPION'S RING";
		powerup.desc = "USE FOREVER!\n- Increases game clock to 30 seconds.\n- Starts your team with 10 points!";
		// Prices are display strings stored under their own keys; a key that was never written
		// reads as an empty string.
		powerup.price = PlayerPrefs.GetString("POWERUP_01_PRICE_STRING");
		// Ids are the 0-based positions 0 to 3, one less than the numbers passed to isOwned.
		powerup.id = array.length;
		array.push(powerup);
		Powerup powerup2 = new Powerup();
		powerup2.name = "LEGEND'S RING";
		powerup2.desc = "USE FOREVER!\n- Increases game clock to 45 seconds.\n- Starts your team with 21 points!";
		powerup2.price = PlayerPrefs.GetString("POWERUP_02_PRICE_STRING");
		powerup2.id = array.length;
		array.push(powerup2);
		Powerup powerup3 = new Powerup();
		powerup3.name = "BOX OFFICE";
		powerup3.desc = "USE FOREVER!\n- Doubles all game revenue\n    including bonuses and prizes!";
		powerup3.price = PlayerPrefs.GetString("POWERUP_03_PRICE_STRING");
		powerup3.id = array.length;
		array.push(powerup3);
		Powerup powerup4 = new Powerup();
		powerup4.name = "2 PT CONVERSION";
		powerup4.desc = "USE FOREVER!\n- Get 8 points on every touchdown!";
		powerup4.price = PlayerPrefs.GetString("POWERUP_04_PRICE_STRING");
		powerup4.id = array.length;
		array.push(powerup4);
		return array;
	}
}
