/*
 * Serializable record of one equipment item's id, player type, name, price and five stat values.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentItem {
	
	public int id;
	
	public int playerType;
	public string name;
	public int price;
	
	public int strength;
	public int agility;
	public int speed;
	public int technique;
	public int size;
	
	public bool justPurchased;
	
	public EquipmentItem () {
		name = string.Empty;
		price = 3500;
	}
}
