/*
 * Keeps the player's owned free agents as a string of '0' and '1' characters saved under
 * FREEAGENTS_KEY, one character per agent id. Start loads the string, saving a default if none is
 * stored, and passes the owned and full item lists to the DisplayFreeAgents component on the same
 * object. BuyItem spends credits through Credit and, on success, sets that id's character to '1'
 * and saves it. BuyItem does not refresh the display, so the change shows only after
 * UpdateFreeAgentsDisplay runs again. Item lists are rebuilt from GetFreeAgentItems on every call,
 * with ownership read from bitMask.
 */
using UnityEngine;
using System;

[Serializable]
public partial class FreeAgents : MonoBehaviour {
	[NonSerialized]
	public static string FREEAGENTS_KEY = "FREEAGENTS";
	/// <summary>
	/// Cached copy of the saved mask that OwnsFreeAgentAtPos reads; BuyItem writes it back after
	/// each successful purchase.
	/// </summary>
	private string bitMask;
	
	private DisplayFreeAgents displayFreeAgents;
	
	private GameVars gameVars;
	private Credit credit;
	
	public void Start() {
		GameObject gameVarsObj = GameObject.Find( "GameVars" );
		gameVars = gameVarsObj.GetComponent<GameVars>();
		credit = gameVarsObj.GetComponent<Credit>();
		
		displayFreeAgents = gameObject.GetComponent<DisplayFreeAgents>();
		bitMask = MyPrefs.GetString(FREEAGENTS_KEY);
		if(bitMask.Length < 1) {
			// Default owns only index 4, the free blocker group.
			bitMask = "0000100000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
			MyPrefs.SetString(FREEAGENTS_KEY,bitMask);
		}
		UpdateFreeAgentsDisplay();
	}
	
    /// <summary>
    /// Returns true only when SpendCredits succeeds; on failure neither bitMask nor the saved
    /// string changes. Example: returner id 2 is logged as "returner3", blocker id 6 as "blocker3".
    /// </summary>
    public bool BuyItem(int itemId, int itemPrice, bool isReturner) {
		string itemName = "blocker";
		
		// Returners use ids 0-3, named returner1 to returner4; blockers start at id 4, so blocker
		// names run from 1.
		if(isReturner)	itemName = "returner" + (itemId+1);
		else			itemName = itemName + (itemId-3);
		
		if(credit.SpendCredits(itemPrice,"freeAgent",itemName)) {
			// Reads the saved string again so a write made elsewhere is not lost.
			bitMask	= MyPrefs.GetString( FREEAGENTS_KEY );
			
			// Replaces one character in place; an itemId past the end of the string throws.
			bitMask = bitMask.Remove( itemId, 1 );
			bitMask = bitMask.Insert( itemId, "1" );
			MyPrefs.SetString( FREEAGENTS_KEY, bitMask, true );
			
			return true;
		}else {
			return false;
		}
	}
	
    public void UpdateFreeAgentsDisplay() {
		// With no DisplayFreeAgents on this object, nothing is built or shown.
		if(displayFreeAgents != null) {
			// Each list comes from its own fresh set of items, so the owned list and the full list
			// never share item objects.
			UnityScript.Lang.Array ownedItems	= GetOwnedFreeAgentItems();
			UnityScript.Lang.Array allItems		= GetAllFreeAgentItems();
			displayFreeAgents.SetFreeAgentItems( ownedItems, allItems );
		}
	}
	
	public void Update () {
	}
	
	// Returners are the free agents at ids 0 to 3 of the stored mask.
	public static bool ReternerExists() {
		string mask = MyPrefs.GetString(FREEAGENTS_KEY);
		// The length check stops Substring from throwing on a mask shorter than four characters;
		// such a mask counts as having no returner.
		return mask.Length >= 4 && mask.Substring(0, 4).Contains("1");
	}
	
	/// <summary>
	/// Positions past the end of the mask count as unowned, so a saved mask shorter than the item
	/// list leaves later agents unowned. The null check lets this work before Start has loaded the
	/// mask.
	/// </summary>
	public bool OwnsFreeAgentAtPos(int pos) {
		if(bitMask == null)
			bitMask = MyPrefs.GetString(FREEAGENTS_KEY);
		return pos < bitMask.Length && bitMask[pos] == '1';
	}
	
	/// <summary>
	/// Only owned items, kept in id order. Example: the default mask gives a single item, BEASTY
	/// BLOCKERS at id 4.
	/// </summary>
	public UnityScript.Lang.Array GetOwnedFreeAgentItems() {
		UnityScript.Lang.Array items = GetFreeAgentItems();
		UnityScript.Lang.Array enabledItems = new UnityScript.Lang.Array();
		// Builds new items each call, so setting owned here does not change any earlier list.
		for(int i = 0; i < items.length; i++) {
			if(OwnsFreeAgentAtPos(i)) {
				FreeAgentItem item = (FreeAgentItem)items[i];
				item.owned = true;
				enabledItems.push(item);
			}
		}
		return enabledItems;
	}
	
	/// <summary>
	/// Every item in id order, with owned set where the mask has '1' and left at its default
	/// otherwise.
	/// </summary>
	public UnityScript.Lang.Array GetAllFreeAgentItems() {
		UnityScript.Lang.Array items = GetFreeAgentItems();
		UnityScript.Lang.Array enabledItems = new UnityScript.Lang.Array();
		for(int i = 0; i < items.length; i++) {
			FreeAgentItem item = (FreeAgentItem)items[i];
			if(OwnsFreeAgentAtPos(i)) {
				item.owned = true;
			}
			enabledItems.push(item);
		}
		return enabledItems;
	}
	
	/// <summary>
	/// Ids 0 to 3 get playerType 0, the returner range that BuyItem and ReternerExists use, and ids
	/// 4 to 7 get playerType 1. The blocker groups set size rather than agility and speed, and have
	/// no jersey number.
	/// </summary>
	public UnityScript.Lang.Array GetFreeAgentItems() {
		UnityScript.Lang.Array items 	= new UnityScript.Lang.Array();
		FreeAgentItem freeAgentItem1 	= new FreeAgentItem();
		freeAgentItem1.name 		= "BILL TYMONS";
		freeAgentItem1.price 		= 1700;
		freeAgentItem1.strength 	= 3;
		freeAgentItem1.agility 		= 1;
		freeAgentItem1.speed 		= 1;
		freeAgentItem1.playerType 	= 0;
		freeAgentItem1.jerseyNum 	= "NO. 11";
		freeAgentItem1.height 		= "5' 11\"";
		freeAgentItem1.weight 		= "170 LB";
		// Ids are list positions, matching the bitMask positions, so new agents must be added at
		// the end.
		freeAgentItem1.id			= items.length;
		items.push(freeAgentItem1);
		
		FreeAgentItem freeAgentItem2 	= new FreeAgentItem();
		freeAgentItem2.name 		= "RYAN SKEE";
		freeAgentItem2.price 		= 3500;
		freeAgentItem2.strength 	= 4;
		freeAgentItem2.agility 		= 2;
		freeAgentItem2.speed 		= 2;
		freeAgentItem2.playerType 	= 0;
		freeAgentItem2.jerseyNum 	= "NO. 17";
		freeAgentItem2.height 		= "5' 5\"";
		freeAgentItem2.weight 		= "190 LB";
		freeAgentItem2.id			= items.length;
		items.push(freeAgentItem2);
		
		FreeAgentItem freeAgentItem3 	= new FreeAgentItem();
		freeAgentItem3.name 		= "SAMUEL ANN";
		freeAgentItem3.price 		= 22500;
		freeAgentItem3.strength 	= 6;
		freeAgentItem3.agility 		= 7;
		freeAgentItem3.speed 		= 4;
		freeAgentItem3.playerType 	= 0;
		freeAgentItem3.jerseyNum 	= "NO. 21";
		freeAgentItem3.height 		= "6' 2\"";
		freeAgentItem3.weight 		= "174 LB";
		freeAgentItem3.id			= items.length;
		items.push(freeAgentItem3);
		
		FreeAgentItem freeAgentItem4 	= new FreeAgentItem();
		freeAgentItem4.name 		= "TED GINN JR.";
		freeAgentItem4.price 		= 59800;
		freeAgentItem4.agility 		= 8;
		freeAgentItem4.strength 	= 7;
		freeAgentItem4.speed 		= 9;
		freeAgentItem4.playerType 	= 0;
		freeAgentItem4.jerseyNum 	= "NO. 19";
		freeAgentItem4.height 		= "5' 11\"";
		freeAgentItem4.weight 		= "188 LB";
		freeAgentItem4.id			= items.length;
		items.push(freeAgentItem4);
		
		FreeAgentItem freeAgentItem5 	= new FreeAgentItem();
		freeAgentItem5.name 		= "BEASTY BLOCKERS";
		// Free: the default string already owns this one.
		freeAgentItem5.price 		= 0;
		freeAgentItem5.strength 	= 4;
		freeAgentItem5.size 		= 2;
		freeAgentItem5.playerType 	= 1;
		freeAgentItem5.height 		= "5' 7\" AVG";
		freeAgentItem5.weight 		= "210 LB AVG";
		freeAgentItem5.id			= items.length;
		items.push(freeAgentItem5);
		
		FreeAgentItem freeAgentItem6 	= new FreeAgentItem();
		freeAgentItem6.name 		= "NASTY CREW";
		freeAgentItem6.price 		= 7500;
		freeAgentItem6.strength 	= 8;
		freeAgentItem6.size 		= 3;
		freeAgentItem6.playerType 	= 1;
		freeAgentItem6.height 		= "6\' 1\" AVG";
		freeAgentItem6.weight 		= "250 LB AVG";
		freeAgentItem6.id			= items.length;
		items.push(freeAgentItem6);
		
		FreeAgentItem freeAgentItem7 	= new FreeAgentItem();
		freeAgentItem7.name 		= "THE MAULERS";
		freeAgentItem7.price 		= 65800;
		freeAgentItem7.strength 	= 15;
		freeAgentItem7.size 		= 8;
		freeAgentItem7.playerType 	= 1;
		freeAgentItem7.height 		= "6\' 3\" AVG";
		freeAgentItem7.weight 		= "285 LB AVG";
		freeAgentItem7.id			= items.length;
		items.push(freeAgentItem7);
		
		FreeAgentItem freeAgentItem8 	= new FreeAgentItem();
		freeAgentItem8.name 		= "KILL BREATH";
		freeAgentItem8.price 		= 135900;
		freeAgentItem8.strength 	= 22;
		freeAgentItem8.size 		= 23;
		freeAgentItem8.playerType 	= 1;
		freeAgentItem8.height 		= "6\' 4\" AVG";
		freeAgentItem8.weight 		= "295 LB AVG";
		freeAgentItem8.id			= items.length;
		items.push(freeAgentItem8);
		return items;
	}
}
