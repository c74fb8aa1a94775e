/*
 * Serializable record of a free-agent player's stats, display strings, price and ownership flags;
 * the constructor sets empty strings and a default price of 1500.
 */
using UnityEngine;
using System;

[Serializable]
public class FreeAgentItem {
    public int id;
    
	public int playerType;
	
    public string name;
    public int price;
    
    public int strength;
    public int agility;
    public int speed;
    public int technique;
    public int size;
	
	public string jerseyNum;
	public string height;
	public string weight;
    
    public bool justPurchased;
    public bool owned;
    
    public FreeAgentItem() {
        name = "";
        price = 1500;
	    jerseyNum = "";
		height = "";
		weight = "";
    }
}
