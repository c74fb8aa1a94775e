/*
 * Drives a two-mode on-screen menu for choosing a field texture and buying locked ones. Start
 * converts the inspector rects with Utils.Normalize and scales font sizes to the screen. It also
 * reads the selected field from GameVars, halves the price on Saturdays and restores purchases
 * from MyPrefs. OnGUI branches on itemBeingPurchased: while it is negative it draws the selection
 * grid, and otherwise it draws the purchase dialog for that index. Selecting an owned field or
 * completing a purchase goes through SetCurrentField, which keeps currentNum, the stored
 * preference and gameVars.currentEndzone in step.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FieldConfig : MonoBehaviour {
	
	public GUISkin guiSkin;
	public Rect area;
	public LabelScreenTitle labelScreenTitle;
	private Rect areaNormalized;

	public Rect box;
	private Rect boxNormalized;
	
	public Rect currentBox;
	private Rect currentBoxNormalized;
	public Rect currentEndzoneBox;
	private Rect currentEndzoneBoxNormalized;
	public Rect currentNameBox;
	private Rect currentNameBoxNormalized;

	public Rect selectBox;
	private Rect selectBoxNormalized;

	public Rect purchaseArea;
	private Rect purchaseAreaNormalized;

	public Rect purchaseBox;
	private Rect purchaseBoxNormalized;
	
	public Rect purchaseItemBox;
	private Rect purchaseItemBoxNormalized;
	public Rect purchaseItemEndzoneBox;
	private Rect purchaseItemEndzoneBoxNormalized;
	public Rect purchaseItemNameBox;
	private Rect purchaseItemNameBoxNormalized;
	public Rect purchaseItemDescBox;
	private Rect purchaseItemDescBoxNormalized;
	
	public Rect purchaseButton;
	private Rect purchaseButtonNormalized;
	public Rect cancelButton;
	private Rect cancelButtonNormalized;

	public Rect closeBox;
	private Rect closeBoxNormalized;

	public Texture[] fields;
	public Texture fieldBg;
	/// <summary>
	/// fieldNames, fieldDesc and fieldAvailability are parallel arrays indexed by field number, the
	/// same index used for the fields textures. OnGUI loops to fields.Length and indexes these
	/// arrays with it, so fields must not hold more than ten entries.
	/// </summary>
	private string[] fieldNames = new string[] {"DEFAULT A", "DEFAULT B", "ELITE FIELD I", "ELITE FIELD II", "ELITE FIELD III", "ELITE FIELD IV", "ELITE FIELD V", "ELITE FIELD VI", "ELITE FIELD VII", "ELITE FIELD VIII"};
	private string[] fieldDesc = new string[] {string.Empty, string.Empty, "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!", "TOP QUALITY, FULL DRAINING, HEATED, PREMIUM OFFICIAL FIELD. AN EXCELLENT FIELD BUILT FOR PRO USE!"};
	private bool[] fieldAvailability		= new bool[] {true, true, false, false, false, false, false, false, false, false};
	/// <summary>
	/// Grid layout for the selection buttons: an item's row is its index divided by selectBoxCols
	/// and its column is the remainder.
	/// </summary>
	public int selectBoxRows 					= 1; 
	public int selectBoxCols 					= 9;
	/// <summary>
	/// Index of the field currently in use, mirrored into gameVars.currentEndzone by
	/// SetCurrentField.
	/// </summary>
	private int currentNum;
	
	/// <summary>
	/// Amount passed to credit.SpendCredits for any locked field; Start halves it on sale days.
	/// </summary>
	private int price 						= 9500;
	/// <summary>
	/// -1 keeps the grid showing; any other value is the field index shown in the purchase dialog.
	/// </summary>
	private int itemBeingPurchased 			= -1;
	
	private GameVars gameVars;
	private Credit credit;
	
	/// <summary>
	/// Label shown under the current field; Update replaces it with the player's team name once
	/// that is no longer "YOUR TEAM".
	/// </summary>
	private string endzoneTxt 				= "KICK RETURN";
	private bool onSale;
	
	public void Start(){
		areaNormalized						= Utils.Normalize(area);
		boxNormalized						= Utils.Normalize(box);
		currentBoxNormalized				= Utils.Normalize(currentBox);
		currentEndzoneBoxNormalized			= Utils.Normalize(currentEndzoneBox);
		currentNameBoxNormalized			= Utils.Normalize(currentNameBox);
		selectBoxNormalized					= Utils.Normalize(selectBox);
		purchaseAreaNormalized				= Utils.Normalize(purchaseArea);
		purchaseBoxNormalized				= Utils.Normalize(purchaseBox);
		purchaseItemBoxNormalized			= Utils.Normalize(purchaseItemBox);
		purchaseItemEndzoneBoxNormalized	= Utils.Normalize(purchaseItemEndzoneBox);
		purchaseItemNameBoxNormalized		= Utils.Normalize(purchaseItemNameBox);
		purchaseItemDescBoxNormalized		= Utils.Normalize(purchaseItemDescBox);
		purchaseButtonNormalized			= Utils.Normalize(purchaseButton);
		cancelButtonNormalized				= Utils.Normalize(cancelButton);
		closeBoxNormalized					= Utils.Normalize(closeBox);
		
		// Font sizes are fractions of the screen width (currentName uses height), truncated to
		// int; on a 1280-wide screen purchaseItemName gets (int)(0.095*1280) = 121.
		guiSkin.GetStyle("purchaseItemName").fontSize = (int)(0.095f * Screen.width);
		guiSkin.GetStyle("purchaseItemDesc").fontSize = (int)(0.025f * Screen.width);
		
		guiSkin.GetStyle("currentName").fontSize = (int)(0.055f * Screen.height);
		guiSkin.GetStyle("purchaseItemName").fontSize = (int)(0.095f * Screen.width);
		guiSkin.GetStyle("purchaseButton").fontSize = (int)(0.055f * Screen.width);
		guiSkin.GetStyle("cancelButton").fontSize = (int)(0.035f * Screen.width);
		guiSkin.GetStyle("standardPrice").fontSize = (int)(0.055f * Screen.width);
		guiSkin.GetStyle("previousPrice").fontSize = (int)(0.04f * Screen.width);
		guiSkin.GetStyle("previousPriceSlash").fontSize = (int)(0.04f * Screen.width);
		guiSkin.GetStyle("salePrice").fontSize = (int)(0.055f * Screen.width);
		
		// Start needs an object named "GameVars" carrying both a GameVars and a Credit component.
		gameVars = GameObject.Find("GameVars").GetComponent<GameVars>();
		credit = gameVars.GetComponent<Credit>();
		currentNum = gameVars.currentEndzone;
		
		// Start decides the sale once, from the local day, so the sale state holds for this
		// component's lifetime.
		if(System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday)	onSale = true;
		
		if(onSale){
			// Integer halving: 9500 becomes 4750. The dialog rebuilds the pre-sale price as
			// price*2.
			price /= 2;
			labelScreenTitle.txt = "FIELDS 50% OFF! (SALE ENDS TODAY)";
			labelScreenTitle.style = "sale";
		}
		
		// Any stored value above zero unlocks that field. Fields that start available are never
		// locked again.
		for(int i=0; i<fieldAvailability.Length; i++)	if(MyPrefs.GetInt("FIELD_AVAIL_"+i) > 0)	fieldAvailability[i] = true;
	}
	
	public void Update(){
		if(gameVars.player1Name != "YOUR TEAM")		endzoneTxt = gameVars.player1Name;
	}
	
	public void OnGUI(){
		GUI.skin = guiSkin;
		
		if(itemBeingPurchased < 0){ // SELECT ITEM
			GUI.BeginGroup( areaNormalized );
			
			// BG
			GUI.Box(boxNormalized, "");

			// CURRENT ITEM
			GUI.skin.GetStyle("currentField").normal.background = (Texture2D)fieldBg;
			GUI.Box(currentBoxNormalized, "", "currentField");
			GUI.skin.GetStyle("currentField").normal.background = (Texture2D)fields[currentNum];
			GUI.Box(currentEndzoneBoxNormalized, fieldNames[currentNum], "currentField");
			GUI.Box(currentNameBoxNormalized, endzoneTxt, "currentName");

			// ITEMS
			for(int i=0; i<fields.Length; i++){
				bool isCurrent		= (i == currentNum) ? true : false;
				bool isAvailable	= fieldAvailability[i];
				
				string style	= "";
				if(isCurrent)			style = "selectBoxCurrent";
				else if(isAvailable)	style = "selectBoxAvailable";
				else{
					style = "selectBoxUnAvailable";
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);
				}
				
				Rect itemRect = selectBoxNormalized;
				// i / selectBoxCols is already integer division; e.g. with 9 columns, i = 10 gives
				// row 1 and column 1.
				int row = (int)Mathf.Floor(i / selectBoxCols);
				int col = i - row*selectBoxCols;
				
				Rect buttonRect = new Rect(itemRect.x + itemRect.width * col, itemRect.y + itemRect.height * row, itemRect.width, itemRect.height);
				// Clicking the field already in use does nothing. Any other click plays a sound
				// and then either switches to an owned field or opens the purchase dialog.
				if(GUI.Button(buttonRect, new GUIContent("", fields[i]), style) && i != currentNum){
					GameObject.Find("MenuSounds").SendMessage("Play_select");
					if(isAvailable)	SetCurrentField(i);	// SET CURRENT FIELD
					else				itemBeingPurchased = i; // SET CURRENT ITEM BEING PURCHASED
				}
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
			}
			
			GUI.EndGroup();
		}else{ // SHOW PURCHASE BOX
			GUI.depth = -1;
			GUI.BeginGroup( purchaseAreaNormalized );
			
			GUI.Box(closeBoxNormalized, "", "BackgroundButton");
			
			GUI.Box(purchaseBoxNormalized, "", "purchaseBox");
			
			// These two rects are recomputed every frame while the dialog is open, unlike the
			// others, which are normalized once in Start.
			purchaseItemNameBoxNormalized		= Utils.Normalize(purchaseItemNameBox);
			purchaseItemDescBoxNormalized		= Utils.Normalize(purchaseItemDescBox);
			GUI.Box(purchaseItemNameBoxNormalized, fieldNames[itemBeingPurchased], "purchaseItemName");
			GUI.Box(purchaseItemDescBoxNormalized, fieldDesc[itemBeingPurchased], "purchaseItemDesc");
			
			// Same swap as the grid: the style's background is the frame for the first box, then
			// the chosen field's texture for the second.
			GUI.skin.GetStyle("purchaseItem").normal.background = (Texture2D)fieldBg;
			GUI.Box(purchaseItemBoxNormalized, "", "purchaseItem");
			GUI.skin.GetStyle("purchaseItem").normal.background = (Texture2D)fields[itemBeingPurchased];
			GUI.Box(purchaseItemEndzoneBoxNormalized, "", "purchaseItem");
			
			if(GUI.Button(purchaseButtonNormalized, "", "purchaseButton")){
				GameObject.Find("MenuSounds").SendMessage("Play_select");
				// When SpendCredits returns true, the field is unlocked, stored with MyPrefs,
				// selected and logged, and the dialog closes. When it returns false, the cash
				// popup is shown and the dialog stays open.
				if(credit.SpendCredits(price,"field","field"+itemBeingPurchased)){
					fieldAvailability[itemBeingPurchased] = true;
					MyPrefs.SetInt("FIELD_AVAIL_"+itemBeingPurchased,1,true);
					
					StartCoroutine( PlayPurchasedSounds() );
					SetCurrentField(itemBeingPurchased);
					
					FlurryAnalytics.Instance().LogEvent("PURCHASED_FIELD_"+itemBeingPurchased);
					
					itemBeingPurchased = -1;
				}else{
					GameObject cashBuy = GameObject.Find("PopupBuyCashBox");
					cashBuy.SendMessage("ToggleIsVisible");
					cashBuy.SendMessage("SetTitle","MORE CASH REQUIRED");
					FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_FIELD");
				}
			}
			
			// 12% of the button width is inset on each side; a 200-wide button gives padding 24
			// and a 152-wide price area.
			float padding = purchaseButtonNormalized.width * 0.12f;
			Rect priceRect = new Rect(purchaseButtonNormalized.x + padding, purchaseButtonNormalized.y, purchaseButtonNormalized.width - padding*2, purchaseButtonNormalized.height);
			if(onSale){
				// All three sale labels share one rect, and their styles place them. With price
				// 4750 the old price reads 9500 formatted with group separators, and the sale
				// price reads 4750.
				GUI.Label(priceRect, "$" + (price * 2f).ToString("n0"), "previousPrice");
				GUI.Label(priceRect, "------", "previousPriceSlash");
				GUI.Label(priceRect, "$" + price.ToString("n0"), "salePrice");
			}else	GUI.Label(priceRect, "$" + price.ToString("n0"), "standardPrice");
			
			if(GUI.Button(cancelButtonNormalized, "NO THANKS","cancelButton")){
				itemBeingPurchased = -1;
				GameObject.Find("MenuSounds").SendMessage("Play_select");
			}
			
			if(GUI.Button(purchaseBoxNormalized, "")){}
			
			// Clicking the backdrop dismisses the dialog exactly as the cancel button does.
			if(GUI.Button(closeBoxNormalized, "")){
				itemBeingPurchased = -1;
				GameObject.Find("MenuSounds").SendMessage("Play_select");
			}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Writes the choice to three places (the grid highlight, the stored CURRENT_ENDZONE preference
	/// and the shared GameVars) so they stay in agreement.
	/// </summary>
	public void SetCurrentField(int num){
		currentNum = num;
		MyPrefs.SetInt("CURRENT_ENDZONE",num);
		gameVars.currentEndzone = num;
	}
	
	/// <summary>
	/// Runs as a coroutine: the second sound plays 0.4 s after the first.
	/// </summary>
	public IEnumerator PlayPurchasedSounds() {
		GameObject.Find("MenuSounds").SendMessage("Play_light_sabor");
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("MenuSounds").SendMessage("Play_golden_chimes");
	}
}
