/*
 * Plain data record for one purchasable powerup; its text fields start as empty strings rather
 * than null.
 */
using System;

[Serializable]
public class Powerup
{
	public int id;

	public int playerType;

	public string name;

	public string desc;

	public string price;

	public bool justPurchased;

	public bool owned;

	public Powerup()
	{
		name = string.Empty;
		desc = string.Empty;
		price = string.Empty;
	}
}
