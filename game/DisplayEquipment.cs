/*
 * Lists equipment for either a returner or a blocker, depending on isReturner. SetEquipmentItems
 * filters the given arrays by playerType and stores the lists that OnGUI reads. In store mode,
 * OnGUI draws up to five unowned items with price buttons that buy through Equipment, play sounds,
 * notify DisplayFreeAgents and log analytics. Otherwise it draws owned items as stacked labels and
 * shrinks their font when they overflow the box. Start must run first, because it fills the
 * normalized rects, the GameVars reference and the sale flags that OnGUI uses.
 */
using UnityEngine;
using System.Collections;

public class DisplayEquipment : MonoBehaviour
{
	public GUISkin guiSkin;
	public Rect area;
	public DisplayFreeAgents displayFreeAgents;
	public Texture defaultIcon;
	public Texture newIcon;
	public Texture saleIcon;
	
	
	private Rect areaNormalized;
	public Rect box;
	private Rect boxNormalized;
	
	public int rowMargin;
	
	public Rect equipmentBox;
	
	public bool isInStore;
	public bool isReturner = false;
	
	private UnityScript.Lang.Array notOwnedItems;
	private UnityScript.Lang.Array ownedItems;
	
	private float ownedItemFontSize;
	private int MAX_ON_SCREEN = 5;
	private UnityScript.Lang.Array equipmentBoxesNormalized;
	
	private Equipment equipment;
	
	private GameVars gameVars;
	private bool returnerSaleEnabled;
	private bool blockerSaleEnabled;

	private float buttonWidth;

	private MenuSounds menuSounds;
	
	public void Start ()
	{
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		equipment = (Equipment)gameObject.GetComponent(typeof(Equipment));
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		
		// The sale flags are copied here and written back to GameVars when a sale purchase ends
		// the sale.
		returnerSaleEnabled = gameVars.enableReturnerEquipmentSale;
		blockerSaleEnabled = gameVars.enableBlockerEquipmentSale;
		
		if(isInStore)
		{
            SetOwnedItemsFontSize(30);
		
			guiSkin.GetStyle("standardPrice").fontSize = (int)(0.032f * Screen.height);
			guiSkin.GetStyle("previousPrice").fontSize = (int)(0.025f * Screen.height);
			guiSkin.GetStyle("previousPriceSlash").fontSize = (int)(0.025f * Screen.height);
            guiSkin.GetStyle("salePrice").fontSize = (int)(0.03f * Screen.height);
		}
		else
		{
            SetOwnedItemsFontSize(28);
		}

		buttonWidth = 0.24f * Screen.width;

		guiSkin.button.fontSize = (int)(0.038f * Screen.width);

		GameObject menuSoundsObject = GameObject.Find("MenuSounds");
		// MenuSounds is optional and stays null when not found; PlayPurchasedSounds checks it
		// before each sound.
		if (menuSoundsObject != null) menuSounds = (MenuSounds)menuSoundsObject.GetComponent("MenuSounds");
	}

	public void Update()
	{
	}
	
	/// <summary>
	/// Both lists are rebuilt on each call. Items with playerType 0 belong to returners and items
	/// with playerType 1 belong to blockers. Only the list for the current mode is filled; the
	/// other stays empty.
	/// </summary>
	public void SetEquipmentItems(UnityScript.Lang.Array ownedItems, UnityScript.Lang.Array notOwnedItems)
	{
		this.notOwnedItems = new UnityScript.Lang.Array();
		equipmentBoxesNormalized = new UnityScript.Lang.Array();
		
		this.ownedItems = new UnityScript.Lang.Array();
		
		if(isInStore)
		{
			for(int i = 0; i < notOwnedItems.length; i++)
			{
				EquipmentItem item = (EquipmentItem)notOwnedItems[i];
				
				if( (item.playerType == 0 && isReturner) || (item.playerType == 1 && !isReturner) )
				{
					// With equipmentBox.height 0.1 on an 800 px screen, the height is 80 - 0.05 =
					// 79.95.
					float height = equipmentBox.height * Screen.height - equipmentBox.height * 0.5f;

					Rect rect = new Rect(
					             	equipmentBox.x * Screen.width - equipmentBox.width * 0.5f, 
					             	equipmentBox.y * Screen.height - equipmentBox.height * 0.5f + (height + rowMargin) * this.notOwnedItems.length, 
                        			Screen.width - buttonWidth,
					             	height
					             );
					
					equipmentBoxesNormalized.Push(rect);
					this.notOwnedItems.push(item);
				}
			}
		}
		else
		{
			for(int i = 0; i < ownedItems.length; i++)
			{
				EquipmentItem item = (EquipmentItem)ownedItems[i];
				
				if( (item.playerType == 0 && isReturner) || (item.playerType == 1 && !isReturner) ) this.ownedItems.push(item);
			}
		}
	}

	public void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.BeginGroup(areaNormalized);

		int indexForSale = 0;
		
		if(isInStore)
		{
			// Only the first MAX_ON_SCREEN rows are drawn, even when more items matched.
			for(int i = 0; i < equipmentBoxesNormalized.length && i < MAX_ON_SCREEN; i++)
			{
				EquipmentItem item = (EquipmentItem)notOwnedItems[i];
				Rect rect = (Rect)equipmentBoxesNormalized[i];

				int price = item.price;

				bool isOnSale = false;

				// Only row 0 can be on sale, and only while the matching sale flag is set.
				if(i == indexForSale && returnerSaleEnabled && isReturner) isOnSale = true;
				if(i == indexForSale && blockerSaleEnabled && !isReturner) isOnSale = true;

				Texture icon = null;

				// Row 4, the last visible row, always gets the new icon and never the sale icon or
				// halved price.
				if(i + 1 >= MAX_ON_SCREEN) icon = newIcon;
				else if(isOnSale)
				{
					icon = saleIcon;

					// The price is halved with truncation, so 999 becomes 499.
					price = (int)(item.price * 0.5f);
				}
				else icon = defaultIcon;
			
				GUI.Box(rect, string.Empty);
			
				// The purpose string is used both as text and as the GUIStyle name.
				GUI.Box(rect, new GUIContent(
					item.name
					+ "\n+" + GetEquipmentValue(item) 
					+ " " + GetEquipmentPurpose(item), icon), GetEquipmentPurpose(item));
				
				Rect buttonPriceRect = new Rect(
				                                Screen.width - buttonWidth, 
				                                rect.y, 
				                                buttonWidth - 10, 
				                                rect.height
				                                );

				float percentageMargin = rect.height * 0.07f;

				Rect priceLabelRect = new Rect(
										Screen.width - buttonWidth, 
										rect.y + percentageMargin, 
										buttonWidth - 10, 
										rect.height - percentageMargin * 2
										);

				// Once an item is bought in this session, its price button is replaced by the
				// EQUIPPED! box.
				if(!item.justPurchased)
				{
					if(GUI.Button(buttonPriceRect, string.Empty))
					{
						// Buying requires a returner; otherwise the hint object is told to flicker
						// and nothing is charged.
						if(!FreeAgents.ReternerExists())
						{
							GameObject buyReturnerHint = GameObject.Find("BuyReturnerHint");
							if(buyReturnerHint != null) buyReturnerHint.SendMessage("Flicker");
						}
						else if(equipment.BuyItem(item.id, price, isReturner))
						{
							item.justPurchased = true;

                            StartCoroutine(PlayPurchasedSounds());
							
							if(displayFreeAgents != null) StartCoroutine(displayFreeAgents.PurchasedEquipment(item));

							if(isReturner) FlurryAnalytics.Instance().LogEvent("PURCHASED_RETURNER_EQUIP", new string[]{"num:" + i + "", "key2:val"}, false);
							else FlurryAnalytics.Instance().LogEvent("PURCHASED_BLOCKER_EQUIP", new string[]{"num:" + i + "", "key2:val"}, false);

							// The sale ends after one purchase at sale price, here and in GameVars.
							if(isOnSale) {
								if(isReturner) gameVars.enableReturnerEquipmentSale = returnerSaleEnabled = false;
								else gameVars.enableBlockerEquipmentSale = blockerSaleEnabled = false;
							}
						}
						else
						{
							GameObject popup = GameObject.Find("PopupBuyCashBox");
							popup.SendMessage("ToggleIsVisible");
							popup.SendMessage("SetTitle", "MORE CASH REQUIRED");

							if(isReturner) FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_RETURNER_EQUIP");
							else FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_BLOCKER_EQUIP");
						}

					}

					if(isOnSale)
					{
						// The previous price is shown as twice the sale price, so a 999 item on
						// sale shows $998 struck through above $499.
						GUI.Label(priceLabelRect, "$" + (price * 2f).ToString("n0"), "previousPrice");

						GUI.Label(priceLabelRect, "-----", "previousPriceSlash");

						GUI.Label(priceLabelRect, "$" + price.ToString("n0"), "salePrice");
					}
					else GUI.Label(priceLabelRect, "$" + price.ToString("n0"), "standardPrice");



				}
				else GUI.Box(buttonPriceRect, "EQUIPPED!", "purchased");
			}
		}
		else
		{
			
			// Items are allowed three extra lines of room. With 10 items at size 28, that is 364
			// px; in a 300 px box, the font becomes 300 / 14, about 21.4.
			float boxHeight = (ownedItems.length + 3) * ownedItemFontSize;
			
			if(boxHeight > boxNormalized.height)
			{
				float newFontSize = boxNormalized.height / (ownedItems.length + 4);
				
				// SetOwnedItemsFontSize scales by 1.5 above 1500 px width, so the size that fits is
				// passed without that scale.
				SetOwnedItemsFontSize(Screen.width > 1500 ? newFontSize / 1.5f : newFontSize);
			}
			
			for(int i = 0; i < ownedItems.length; i++)
			{
				EquipmentItem item = (EquipmentItem)ownedItems[i];
				
				string label = item.name + " +" + GetEquipmentValue(item);
				
				// Each label is offset by the float font size, not the truncated style size.
				GUI.Label(new Rect(
				              boxNormalized.x,
				              boxNormalized.y + i * ownedItemFontSize,
				              boxNormalized.width,
				              boxNormalized.height), label,
				              GetEquipmentPurpose(item));
			}
		}
		
		GUI.EndGroup();
	}

	/// <summary>
	/// Above 1500 px width, the size is multiplied by 1.5. The style sizes are truncated to int,
	/// while ownedItemFontSize keeps the float for row spacing.
	/// </summary>
	public void SetOwnedItemsFontSize(float fontSize)
	{
		if(Screen.width > 1500) fontSize *= 1.5f;
		
		ownedItemFontSize = fontSize;
		
		guiSkin.GetStyle("power").fontSize = (int)fontSize;
		guiSkin.GetStyle("speed").fontSize = (int)fontSize;
		guiSkin.GetStyle("agility").fontSize = (int)fontSize;
		guiSkin.GetStyle("size").fontSize = (int)fontSize;
	}

	public IEnumerator PlayPurchasedSounds ()
	{
		if(menuSounds != null) menuSounds.Play_curplunk();

		yield return new WaitForSeconds(.2f);

		if(menuSounds != null) menuSounds.Play_positive_sinth();

		yield return new WaitForSeconds(.75f);

		if(menuSounds != null) menuSounds.Play_pops_going_up();
	}

	
	/// <summary>
	/// Every positive stat name is appended, so an item with agility and power gives
	/// "AGILITYPOWER"; an item with none gives an empty string.
	/// </summary>
	public string GetEquipmentPurpose(EquipmentItem item)
	{
		string purpose = "";
		
		if(item.agility > 0) purpose += "AGILITY";
		if(item.strength > 0) purpose += "POWER";
		if(item.speed > 0) purpose += "SPEED";
		if(item.size > 0) purpose += "SIZE";
		if(item.technique > 0) purpose += "TECHNIQUE";
		
		return purpose;
	}

	/// <summary>
	/// Each positive stat counts double; agility 3 with speed 2 gives 10.
	/// </summary>
	public int GetEquipmentValue(EquipmentItem item)
	{
		int value = 0;

		if(item.agility > 0) value += item.agility * 2;
		if(item.strength > 0) value += item.strength * 2;
		if(item.speed > 0) value += item.speed * 2;
		if(item.size > 0) value += item.size * 2;
		if(item.technique > 0) value += item.technique * 2;

		return value;
	}
}
