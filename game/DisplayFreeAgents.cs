/*
 * Shows free-agent players for one role, either as a store list with price buttons or, outside the
 * store, as the single current player for the returner or blocker role. Start caches scaled fonts,
 * rects passed through Utils.Normalize and doubled equipment bonuses. SetFreeAgentItems must then
 * be called to build the row list or pick the current player, and OnGUI draws from that state each
 * frame. Purchases go through FreeAgents.BuyItem. Picking a current player writes raw skill plus
 * bonus into the shared GameVars and spawns skill bar objects.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class DisplayFreeAgents : MonoBehaviour
{
	// Array of all store inventory items.
	
	
	private Array allItems ;
	// Array of owned items from store manager.
	private Array ownedItems ;
	
	public GUISkin guiSkin;
	
	/// <summary>
	/// Inspector rects are passed through Utils.Normalize in Start, and OnGUI draws with the
	/// normalized copies.
	/// </summary>
	public Rect area;
	
	private Rect areaNormalized;
	
	public Texture defaultIcon;
	
	public Texture newIcon;
	
	public Texture saleIcon;
	
	public Rect box ;
	
	private Rect boxNormalized;
	
	public Rect playerNameBox ;
	
	private Rect playerNameBoxNormalized;
	
	public Rect noReturnerBox ;
	
	private Rect noReturnerBoxNormalized;
	
	public Rect playerAttrBox ;
	
	private Rect playerAttrBoxNormalized;
	
	public Rect playerSkillsBox ;
	
	private Rect playerSkillsBoxNormalized;
	
	public int rowMargin;
	
	// Stores Rect for each item box.
	private Array ownedFreeAgentBoxesNormalized ;
	//...and one for items in store.
	private Array allFreeAgentBoxesNormalized ;
	
	/// <summary>
	/// Its x, y and height are used as fractions of the screen by SetItemsAndBoxes and are not
	/// normalized.
	/// </summary>
	public Rect freeAgentBox;
	
	private FreeAgents freeAgent;
	public bool isInStore;
	/// <summary>
	/// Player type 0 matches the returner role and type 1 the blocker role; this flag also picks
	/// the GameVars arrays and analytics events.
	/// </summary>
	public bool isReturner;
	
	/// <summary>
	/// Rows past this count still get boxes in SetItemsAndBoxes but CreateItemRows never draws
	/// them.
	/// </summary>
	private int MAX_ON_SCREEN = 5 ; // Default 5. Change to whatever you want

	/// <summary>
	/// Set only outside the store; while null, OnGUI draws the no_returner label instead.
	/// </summary>
	private FreeAgentItem currentPlayer;

	private Equipment equipment;

	private GameVars gameVars;
	
	public GameObject skillBarPrefab;

	private float buttonWidth;
	
	/// <summary>
	/// Bonuses cached by LoadEquipmentValues already doubled, returner ones for player type 0 and
	/// blocker ones for type 1; they stay 0 without an Equipment component.
	/// </summary>
	private int returnerEquipAgility;
	private int returnerEquipStrength;
	private int returnerEquipSpeed;
	private int blockerEquipStrength;
	private int blockerEquipSize;
	
	/// <summary>
	/// GameVars is found by object name, so Start needs that object in the scene. Fonts scale with
	/// width: at 1000 px, button 38, label 81, box 55, though store mode then forces the box font
	/// to 45 or 30.
	/// </summary>
	public virtual void  Start ()
{
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		buttonWidth = 0.24f * Screen.width;
		
		guiSkin.button.fontSize = (int) (0.038f * Screen.width);
		guiSkin.label.fontSize = (int) (0.081f * Screen.width);
		guiSkin.box.fontSize = (int) (0.055f * Screen.width);
		
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		playerNameBoxNormalized = Utils.Normalize(playerNameBox);
		noReturnerBoxNormalized = Utils.Normalize(noReturnerBox);
		
		playerAttrBoxNormalized = Utils.Normalize(playerAttrBox);
		playerSkillsBoxNormalized = Utils.Normalize(playerSkillsBox);
		
		freeAgent = (FreeAgents) gameObject.GetComponent(typeof(FreeAgents));
		
		equipment = (Equipment)gameObject.GetComponent (typeof(Equipment));

		LoadEquipmentValues();

		if(isInStore) {
			if(Screen.width > 1500)
				guiSkin.box.fontSize = 45;
			else 
				guiSkin.box.fontSize = 30;
		}

}
	
	private void LoadEquipmentValues()
	{
		if(equipment != null) {
			returnerEquipAgility = equipment.GetEquipmentBonusForType(Equipment.TYPE_AGILITY, 0) * 2;
			returnerEquipStrength = equipment.GetEquipmentBonusForType(Equipment.TYPE_STRENGTH, 0) * 2;
			returnerEquipSpeed = equipment.GetEquipmentBonusForType(Equipment.TYPE_SPEED, 0) * 2;
			
			blockerEquipStrength = equipment.GetEquipmentBonusForType(Equipment.TYPE_STRENGTH, 1) * 2;
			blockerEquipSize = equipment.GetEquipmentBonusForType(Equipment.TYPE_SIZE, 1) * 2;
			
		}
	}

	/// <summary>
	/// Refreshes the cached bonuses 0.75 s after starting and again 0.25 s later, so store rows
	/// drawn afterwards add the updated bonuses.
	/// </summary>
	public virtual IEnumerator PurchasedEquipment(EquipmentItem e)
	{
		yield return new WaitForSeconds(0.75f);
		LoadEquipmentValues();
		yield return new WaitForSeconds(0.25f);
		LoadEquipmentValues();
	}


	public virtual void  Update ()
	{
	}
	
	
	/// <summary>
	/// Both lists are reset first, so the startPos passed in store mode is always 0 and rows stack
	/// from the top. Outside the store currentPlayer is not cleared, so with no match the earlier
	/// player stays.
	/// </summary>
	public virtual void  SetFreeAgentItems (Array ownedItems , Array allItems )
	{
		this.allItems = new Array();
		this.ownedItems = new Array();
		
		// Boxes for store items
		ownedFreeAgentBoxesNormalized = new Array();
		allFreeAgentBoxesNormalized = new Array();
		
		// Check if owned or not to create items and boxes
		if (isInStore) SetItemsAndBoxes(allItems, this.allItems, allFreeAgentBoxesNormalized, false, this.ownedItems.length);
		else
		{
			// Scanning from the end means the last matching owned entry becomes the current
			// player.
			for (var i = ownedItems.length - 1; i >= 0; i--)
			{
				FreeAgentItem playerItem = ownedItems[i] as FreeAgentItem;
				if(playerItem.playerType == 0 && isReturner
				|| playerItem.playerType == 1 && !isReturner)
				{
					currentPlayer = playerItem;
					GetPlayerSkillsIncludingEquipmentBonusAndSetGameVars(currentPlayer);
					break;
				}
			}
		}
}
	
	
	public virtual void  OnGUI ()
	{
				
		GUI.skin = guiSkin;
		// Show owned items
		GUI.BeginGroup (areaNormalized);
		if (isInStore) CreateItemRows(allFreeAgentBoxesNormalized, allItems);
		else
		{
			if(currentPlayer != null)
			{
				// Each space becomes a line break and a broken-off JR. is rejoined, e.g. "A B JR."
				// becomes "A\nB\nJR." and then "A\nB JR.".
				string displayName = Regex.Replace(currentPlayer.name, @" ", "\n");
				displayName =  Regex.Replace(displayName, @"\nJR.", " JR.");
				
				GUI.Label (new Rect( playerNameBoxNormalized), displayName);
				string playerInfo = string.Empty;

				// Empty height or weight strings are skipped, so the attribute box can be blank.
				if(currentPlayer.height != string.Empty) {
					playerInfo = playerInfo + currentPlayer.height + " ";
					playerInfo = playerInfo + "\n";				
				}
				
				if(currentPlayer.weight != string.Empty)
					playerInfo = playerInfo + currentPlayer.weight + "\n";

				GUI.Box (new Rect( playerAttrBoxNormalized), playerInfo);
			}
			else
				GUI.Label(noReturnerBoxNormalized,
					string.Empty, "no_returner");
				
		}
		
		GUI.EndGroup ();
		
		
	}

	/// <summary>
	/// Draws at most min(boxes.length, MAX_ON_SCREEN) rows. Each positive skill is drawn as an
	/// extra styled box over the same row rect. Strength adds the bonus for the item's type, speed
	/// and agility add returner bonuses, and size adds the blocker bonus. Example: returner
	/// strength 10 with a stored bonus of 2 (cached 4) shows 10+30+20+4 = 64.
	/// </summary>
	public virtual void  CreateItemRows (Array boxes , Array items )
	{
		Texture iconTexture = null;
		// Prepare GUI boxes and their content
			for (var i = 0; i < boxes.length && i < MAX_ON_SCREEN; i++)
			{
				FreeAgentItem item = items[i] as FreeAgentItem; 
				Rect boxRect = (Rect) boxes[i] ;
				
				GUI.Box (new Rect( boxRect), new GUIContent(item.name, iconTexture));
				
				if(item.strength > 0) {
					if(item.playerType == 0)
						GUI.Box(boxRect,
							"" + (InflateSkillValue(item.strength) + returnerEquipStrength),"power");
					else
						GUI.Box(boxRect,
							"" + (InflateSkillValue(item.strength) + blockerEquipStrength),"powerBlocker");
				}

				if(item.speed > 0)
					GUI.Box(boxRect, "" + (InflateSkillValue(item.speed) 
					+ returnerEquipSpeed),"speed");
				if(item.agility > 0)
					GUI.Box(boxRect, "" + (InflateSkillValue(item.agility) 
					+ returnerEquipAgility),"agility");

				if(item.size > 0)
					GUI.Box(boxRect, "" + (InflateSkillValue(item.size) 
					+ blockerEquipSize),"size");
				
				// Store button rect
				Rect buttonRect = new Rect(Screen.width - buttonWidth, boxRect.y , buttonWidth - (Screen.width * 0.02f) , (boxRect.height ));
				if (item.owned){

					GUI.Button( new Rect( buttonRect),"SIGNED","OwnedPlayer");
					
				}
				else {
					// Set after a successful buy so later frames show SIGNED; the SIGNED buttons
					// ignore clicks.
					if(item.justPurchased) {
						GUI.Button( buttonRect, "SIGNED","OwnedPlayer");
					}
					else {
						// "n0" adds group separators with no decimals, e.g. 25000 shows as $25,000
						// under an English culture.
						if (GUI.Button( buttonRect, "$" + item.price.ToString("n0"))){
							
							// This should buy a player.
							if(freeAgent.BuyItem(item.id, item.price, isReturner)) {
								item.justPurchased = true;
							
								StartCoroutine(PlayPurchasedSounds());

							if(isReturner)
								FlurryAnalytics.Instance().LogEvent("SIGNED_RETURNER");
							else
								FlurryAnalytics.Instance().LogEvent("SIGNED_BLOCKER");
							}
							else {
								GameObject popupCashBox = GameObject.Find("PopupBuyCashBox");
								popupCashBox.SendMessage("ToggleIsVisible");
								popupCashBox.SendMessage("SetTitle", "MORE CASH REQUIRED");
								
							if(isReturner)
								FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_RETURNER");
							else
								FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_BLOCKER");

							}
						}
					
					}
				}
			}	
	}
	
	/// <summary>
	/// Plays two sounds 0.4 s apart on the MenuSounds object.
	/// </summary>
	public virtual IEnumerator PlayPurchasedSounds()
	{
		GameObject.Find("MenuSounds").SendMessage("Play_light_sabor");

		yield return new WaitForSeconds(0.4f);

		GameObject.Find("MenuSounds").SendMessage("Play_golden_chimes");
	}
	
	
	/// <summary>
	/// Keeps items whose type matches the role and stacks a rect for each. The y offset is
	/// (itemHeight + rowMargin) times the number kept so far plus startPos. Example: height 0.1 on
	/// an 800 px screen gives itemHeight 80 - 0.05 = 79.95; with rowMargin 5 the third kept row
	/// sits 169.9 px below the first.
	/// </summary>
	public virtual void  SetItemsAndBoxes (Array itemsPassed , Array items , Array boxes , bool owned , int startPos )
	{
		
		// Go through items passed in, keep those matching the player type and create their boxes
		for (var i = 0; i < itemsPassed.length; i++)
		{
			FreeAgentItem oneItem = itemsPassed[i] as FreeAgentItem;

			if (oneItem.playerType == 0 && isReturner
			|| oneItem.playerType == 1 && !isReturner)
			{
				
				float itemHeight = (freeAgentBox.height * Screen.height) - (freeAgentBox.height * 0.5f);
				buttonWidth = 0.24f * Screen.width;
				
				// Style for free agents
				Rect boxRect = new Rect( freeAgentBox.x * Screen.width - ( freeAgentBox.width * 0.5f),
					freeAgentBox.y * Screen.height - (freeAgentBox.height * 0.5f) + (itemHeight + rowMargin) * (items.length + startPos),
				 	Screen.width - buttonWidth, itemHeight);
	
				boxes.Push(boxRect);
				items.push(oneItem);
			}
		}
	}

	/// <summary>
	/// Maps a raw skill to 3x + 30, e.g. 10 gives 60.
	/// </summary>
	public virtual int InflateSkillValue(int skillValue)
	{
		return skillValue+30+(skillValue*2);
	}

	/// <summary>
	/// Reads unscaled bonuses for the item's type and spawns one bar per positive skill, passing
	/// the inflated skill and the doubled bonus. It then writes raw skill plus bonus into GameVars
	/// for all four skills, including zero ones. Only the returner path sets currentReturner. Each
	/// call instantiates new bars.
	/// </summary>
	public virtual string GetPlayerSkillsIncludingEquipmentBonusAndSetGameVars(FreeAgentItem item)
	{
		string skillsText = string.Empty;
		
		if(equipment == null)
			equipment = (Equipment)gameObject.GetComponent(typeof(Equipment));
		
		var agilityEquip = equipment.GetEquipmentBonusForType(Equipment.TYPE_AGILITY, item.playerType);
		var strengthEquip = equipment.GetEquipmentBonusForType(Equipment.TYPE_STRENGTH, item.playerType);
		var speedEquip = equipment.GetEquipmentBonusForType(Equipment.TYPE_SPEED, item.playerType);
		var sizeEquip = equipment.GetEquipmentBonusForType(Equipment.TYPE_SIZE, item.playerType);
		
		if(item.agility > 0)
		{
			skillsText += "Agility:" + item.agility + " +" + agilityEquip + "\n";
			// The last argument is a slot index; speed and size both use slot 1.
			CreateSkillBox("AGILITY", InflateSkillValue(item.agility), agilityEquip*2, 2);
		}
		
		if(item.strength > 0)
		{
			skillsText += "Strength:" + item.strength + " +" + strengthEquip + "\n";
			CreateSkillBox("POWER", InflateSkillValue(item.strength), strengthEquip*2, 0);
		}
		
		if(item.speed > 0)
		{
			skillsText += "Speed:" + item.speed + " +" + speedEquip + "\n";
			CreateSkillBox("SPEED",InflateSkillValue(item.speed), speedEquip*2, 1);
		}
		
		if(item.size > 0)
		{
			skillsText += "Size:" + item.size + " +" + sizeEquip + "\n";
			CreateSkillBox("SIZE", InflateSkillValue(item.size), sizeEquip*2, 1);
		}
		
		
		// Needed when this runs before Start has cached GameVars.
		if(gameVars == null)
			gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));

		if(isReturner)
		{
			gameVars.skillsReturner[Equipment.TYPE_AGILITY] = item.agility + agilityEquip;
			gameVars.skillsReturner[Equipment.TYPE_STRENGTH] = item.strength + strengthEquip;
			gameVars.skillsReturner[Equipment.TYPE_SPEED] = item.speed + speedEquip;
			gameVars.skillsReturner[Equipment.TYPE_SIZE] = item.size + sizeEquip;

			gameVars.currentReturner = item;

		}
		else
		{
			gameVars.skillsBlockers[Equipment.TYPE_AGILITY] = item.agility + agilityEquip;
			gameVars.skillsBlockers[Equipment.TYPE_STRENGTH] = item.strength + strengthEquip;
			gameVars.skillsBlockers[Equipment.TYPE_SPEED] = item.speed + speedEquip;
			gameVars.skillsBlockers[Equipment.TYPE_SIZE] = item.size + sizeEquip;
		}
		
		
		return skillsText;
	}
	
	/// <summary>
	/// Each slot shifts the bar by 0.09 in both rects; blocker bars move another 0.03 and get fixed
	/// y values, e.g. slot 1 for a blocker adds 0.12 to x.
	/// </summary>
	public virtual void CreateSkillBox(string type, float skillValue, float equipValue, float pos)
	{
		GameObject skillBar = (GameObject)Instantiate(skillBarPrefab);
		
		BarGraphSkill skillBarScript = (BarGraphSkill)skillBar.GetComponent("BarGraphSkill");
		skillBarScript.type = type;
		skillBarScript.skillValue = skillValue;
		skillBarScript.equipmentValue = equipValue;
		skillBarScript.area.x += pos * 0.09f;
		skillBarScript.areaNonRotated.x += pos * 0.09f;
		
		if(!isReturner)
		{
			skillBarScript.area.x += 0.03f;
			skillBarScript.areaNonRotated.x += 0.03f;
			skillBarScript.area.y = 0.749f ;
			skillBarScript.areaNonRotated.y = 0.414f;
		}

	}
	
	public virtual void Main() 
	{
	}
}
