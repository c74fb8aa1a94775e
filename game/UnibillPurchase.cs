/*
 * Runs the in-app purchase screen on top of Unibill. Start checks for the inventory resource,
 * subscribes to the biller events and initialises the biller, after which onBillerReady replaces
 * placeholder labels with store prices. OnGUI draws five cash buttons while the screen is visible,
 * and a click stores the item index in the static selectedItem, which blocks further clicks until
 * displayResults clears it. onPurchased maps the product id to a reward sent to the GameVars
 * object, adds to a running spend total in PlayerPrefs and reports to analytics. Items are
 * addressed by fixed index into Unibill's item array.
 */
using System;
using System.Collections;
using UnityEngine;
using ChartboostSDK;
using GameAnalyticsSDK;
using MiniJSON;

public enum ADCVideoZoneType {
	None,
	Interstitial,
	V4VC
}

public class UnibillPurchase : MonoBehaviour {

	private Unibill.Demo.ComboBox box;
	private GUIContent[] comboBoxList;
	private GUIStyle listStyle;
	private int selectedItemIndex = 0;
	
	private PurchasableItem[] items;

	public AudioClip chime;
	
	public Font font;
	private Rect purchasePackageRectNorm;
	private string[] purchaseButtonTextValues;
	public GUISkin guiSkin;
	/// <summary>
	/// Index into items of the pending purchase, or -1 when idle; OnGUI starts a purchase only
	/// while this is -1.
	/// </summary>
	public static int selectedItem = -1;
	/// <summary>
	/// Text drawn on the pending button in place of its price; displayResults swaps in the outcome
	/// message.
	/// </summary>
	private string selectedMessage = "BUYING...";	

	private GameObject gameVarsObject;

	private bool isVisible;
	public UnibillPurchase()
	{
		
	}

	private void Start()
	{
		
		// Without the inventory resource the component disables itself and no handlers are
		// attached.
		if (Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}
		
		// Wait for Unibill to be ready to provide purchase information.
		Unibiller.onBillerReady += onBillerReady;
		
		// If transactions are restored (this is an iOS specific behaviour; perhaps your user
		// has reinstalled your app and expects their purchases to be restored)
		// this event will fire.
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		
		// Wait for purchases.
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
		
		
		// Placeholder labels, used until onBillerReady replaces them with store prices.
		purchasePackageRectNorm = Normalize(new Rect(0.01f, 0.165f, 0.9f, 0.160f));
		purchaseButtonTextValues = new string[5]{"USD 0.99", "USD 4.99", "USD 9.99", "USD 19.99", "USD 49.99"};		
		selectedItem = -1;
		// Rewards and the championship redo are delivered by SendMessage to this object, so it
		// must exist in the scene when a purchase completes.
		gameVarsObject = GameObject.Find("GameVars");		
		
		// Button text scales with screen width: 3.8% of 1000 px gives 38.
		guiSkin.button.fontSize = (int)(0.038f * Screen.width);

		// The handlers are attached before this call, so any events it raises reach them.
		Unibiller.Initialise();
		items = Unibiller.AllPurchasableItems;
		listStyle = new GUIStyle();
		listStyle.font = font;
		listStyle.normal.textColor = Color.white;
		listStyle.onHover.background = listStyle.hover.background = new Texture2D(2, 2);
		listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
		
		purchasePackageRectNorm = Normalize(new Rect(0.01f, 0.165f, 0.9f, 0.160f));
		purchaseButtonTextValues = new string[5]{"USD 0.99", "USD 4.99", "USD 9.99", "USD 19.99", "USD 49.99"};		
		selectedItem = -1;
	}
	
	/// <summary>
	/// Reads store prices by fixed index. Items 0 to 3 and 8 feed the five buttons, and items 5, 6,
	/// 7 and 9 give the four powerup prices saved to PlayerPrefs. The inventory must hold at least
	/// ten items, or the array access throws.
	/// </summary>
	private void onBillerReady(UnibillState state)
	{
		Debug.Log("onBillerReady:" + state);		
		PurchasableItem[] allItems = Unibiller.AllPurchasableItems;

		purchaseButtonTextValues = new string[5]{GetFormattedPrice(allItems[0]), 
							GetFormattedPrice(allItems[1]), 
							GetFormattedPrice(allItems[2]), 
							GetFormattedPrice(allItems[3]),
							GetFormattedPrice(allItems[8])};
		PlayerPrefs.SetString("POWERUP_01_PRICE_STRING", GetFormattedPrice(allItems[5]));
		PlayerPrefs.SetString("POWERUP_02_PRICE_STRING", GetFormattedPrice(allItems[6]));
		PlayerPrefs.SetString("POWERUP_03_PRICE_STRING", GetFormattedPrice(allItems[7]));
		PlayerPrefs.SetString("POWERUP_04_PRICE_STRING", GetFormattedPrice(allItems[9]));
	}
	
	private void onTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored.");
	}
	
	/// <summary>
	/// The four powerup ids and the redo id each send their own reward. Any other id takes the cash
	/// branch, where an unrecognised id falls back to 108000 credits and 20 spend units, with the
	/// label left as "blank".
	/// </summary>
	private void onPurchased(Unibill.PurchaseEvent e)
	{
		PurchasableItem pi2 = e.PurchasedItem;
		// Spend units that updatePersistedPurchaseTotal adds to TOTAL_SPENT.
		int totalBuyAmt = 0; //for analytics
		FlurryAnalytics.Instance().LogEvent("COMPLETED_IAP");
		String powerupString = "powerup";
		String boxString = "blank";		
		
		if(pi2.Id == "com.calvefen.pellanokickreturn.powerup01"){
			boxString = "powerup01";
			totalBuyAmt = 1;			
			FlurryAnalytics.Instance().LogEvent("PURCHASED_POWERUP01_IAP");					
			gameVarsObject.SendMessage("ActivatePowerup", 1);
		}else if(pi2.Id == "com.calvefen.pellanokickreturn.powerup02"){
			boxString = "powerup02";
			totalBuyAmt = 10;			
			FlurryAnalytics.Instance().LogEvent("PURCHASED_POWERUP02_IAP");						
			gameVarsObject.SendMessage("ActivatePowerup", 2);
		}else if(pi2.Id == "com.calvefen.pellanokickreturn.powerup03"){
			boxString = "powerup03";
			totalBuyAmt = 30;
			FlurryAnalytics.Instance().LogEvent("PURCHASED_POWERUP03_IAP");						
			if( e.IsNewPurchase ){				
				PlayerPrefs.SetInt( "BOX_OFFICE_ONLY_DOUBLE", 1 );
			}else{
				PlayerPrefs.SetInt( "BOX_OFFICE_ONLY_DOUBLE", 1 );				
			}
			gameVarsObject.SendMessage("ActivatePowerup", 3);
		}else if(pi2.Id == "com.calvefen.pellanokickreturn.powerup04"){
			boxString = "powerup04";			
			totalBuyAmt = 2;
			FlurryAnalytics.Instance().LogEvent("PURCHASED_POWERUP04_IAP");			
			gameVarsObject.SendMessage("ActivatePowerup", 4);
		}else if(pi2.Id == "com.calvefen.pellanokickreturn.redochamp"){
			powerupString = "redochamp";
			boxString = "redochamp";
			totalBuyAmt = 2;	
			FlurryAnalytics.Instance().LogEvent("PURCHASED_REDO_IAP");
			gameVarsObject.SendMessage("RedoChampionship");
		}else{
			powerupString = "gameCash";
			int goldAmount;
			if(pi2.Id == "com.calvefen.pellanokickreturn.startercashpackage"){
				boxString = "startercashpackage";
				goldAmount = 4000;
				totalBuyAmt = 1;				
			}else if(pi2.Id == "com.calvefen.pellanokickreturn.elitecashpackage"){
				boxString = "elitecashpackage";
				goldAmount = 25000;
				totalBuyAmt = 5;				
			}else if(pi2.Id == "com.calvefen.pellanokickreturn.superstarcashpackage"){
				boxString = "superstarcashpackage";
				goldAmount = 52000;
				totalBuyAmt = 10;				
			}else if(pi2.Id == "com.calvefen.pellanokickreturn.legendcashpackage"){
				boxString = "legendcashpackage";
				goldAmount = 108000;
				totalBuyAmt = 20;				
			}else if(pi2.Id == "com.calvefen.pellanokickreturn.herocashpackage"){
				boxString = "herocashpackage";
				goldAmount = 300000;
				totalBuyAmt = 50;				
			}else{			
				goldAmount = 108000;				
				totalBuyAmt = 20;												
			}
			// Credits go to GameVars first; the resource event then reports the same amount under
			// area iap, labelled with the pack name.
			gameVarsObject.SendMessage("AddPurchasedCredits", goldAmount);		
			int amount = goldAmount;
			String area = "iap";
			String itemType = boxString;
			AnalyticsCaller.NewResourceEventSourceCash(amount, area, itemType);			

			// Unity reports a destroyed component as null here, so the coroutine starts only while
			// this one is alive; otherwise the selection is cleared directly.
			if( this != null ){
				StartCoroutine( "displayResults", "CASH\nRECEIVED!" );
			}else{
				selectedItem = -1;
			}
			
		}
		// Needs an AudioSource on the same object.
		GetComponent<AudioSource>().PlayOneShot(chime);								
		updatePersistedPurchaseTotal(totalBuyAmt);	


		string currency = pi2.isoCurrencySymbol;
		// Joins the reward kind with the current scene name, e.g. gameCash followed by the scene.
		string currencyName = powerupString + Application.loadedLevelName;
		// Price in hundredths of the local currency: 0.99 becomes 99.
		int amount2 = System.Convert.ToInt32(pi2.priceInLocalCurrency * 100);	
		string itemType2 = boxString;
		string receipt = e.Receipt;		

		if(e.IsNewPurchase){
			receipt = "{ \"json\":{\"orderId\":\"12999763169054705758.1526374896464497\",\"packageName\":\"com.studio.game\",\"productId\":\"com.studio.game.coinpackage\",\"purchaseTime\":1427725349694,\"purchaseState\":0,\"purchaseToken\":\"gohofombiekhbahheebgdgea.AO-J1OzPCtwIXJyJFHEP4eGNCV7Lpqv7NtnjQJjjj_rM6L7pj5I6atZItfHSbnvvpwFI9rYI9NN8OY8NmKOIOWyVVgzJ8kVRR1RQOHITQvZP57X0hooy9weNuvXJu-mkvKakTGXbwqYmvpYlBYdRHHq08QHxkTjQ3Q\"},\"developerPayload\":\"\",\"signature\":\"JqoPvhO64UoQY3g+yUfadQyMFTt0UxyjA7Qt17GLMFDfUUCIRuBXr464owDVyT3\\/TYE3FS4wJ5+rIWli3rt8FMwf5g1Dq\\f\\/HIauE58VFZJqJkcVxi\\/U9kd7J+c2EQBW\\/SGHgFJXlaaMGZ8XMe+jljrBijUmO8zIaDrUExl3dDe0DoJtZtnv1fOS0RWUiq81trg6b+RSNe2ctq\\/fH3PnkUmtkdiJbH2qT40RWfANQ3D6TP1lj\\/c+g3mOTYq5Moh4bW8ImgkLjO4qeRqECZlJt5iLdZ5mqFbfrWbEiezI06RSAmCijnM4yuqxceBaZxPrIfr87m75c\\/+l5n9r2rZMuPQ==\"}";
			// MiniJSON yields a dictionary. The json part is re-serialized and the signature is
			// read as text, each left empty when absent. Any parse error is swallowed, so the
			// business event is still sent.
			IDictionary dict2 = (IDictionary)Json.Deserialize( receipt );

			Debug.Log("receipt: "+receipt);
			Debug.Log("dict: "+dict2);

			string receiptForGA = string.Empty; //Make part of the string exactly how it is in the google play: "json"...
			string signature = string.Empty; //Make part of the string exactly how it is in the google play: "signature"...   

			try{
				if(dict2 != null && dict2["json"] != null){
					receiptForGA = receiptForGA+Json.Serialize(dict2["json"]);  								
				}    					
				if(dict2 != null && dict2["signature"] != null){            		
					signature = dict2["signature"].ToString();  								
				}
			}catch{

			}	    				

			Debug.Log("receiptForGA: "+receiptForGA);
			Debug.Log("signature: "+signature);
			GameAnalytics.NewBusinessEventGooglePlay( currency, amount2, powerupString, itemType2
				                                        , currencyName, 
																										receiptForGA, 
																										signature );
		}else{
			// Restored purchases send no business event, only this design event.
			AnalyticsCaller.NewDesignEvent("UserRestoredPurchases", 0);
		}
	}

	/// <summary>
	/// Adds cashSpent to the TOTAL_SPENT counter. A stored total of 0, which is also what a missing
	/// key returns, marks the first purchase and logs the stage where it happened. For example, a
	/// total of 10 plus 30 stores 40.
	/// </summary>
	private void updatePersistedPurchaseTotal(int cashSpent){
		int total = PlayerPrefs.GetInt("TOTAL_SPENT");
		if(total == 0){		
			AnalyticsCaller.NewDesignEvent("1stPurchase", PlayerPrefs.GetInt("CURRENT_STAGE_NUM") );		
		}
		int totalAfter = cashSpent + total;
		PlayerPrefs.SetInt("TOTAL_SPENT", totalAfter);		
	}
	
	private void onDeferred(PurchasableItem item)
	{
		Debug.Log("Purchase deferred blud: "+item.Id);
	}
	
	private void onFailed(Unibill.PurchaseFailedEvent e)
	{
		Debug.Log("onFailed e.Message: " + e.Message);		
		Debug.Log("onFailed e.Reason: " + e.Reason.ToString());
		Debug.Log("onFailed e: " + e);
		// Reads e.PurchasedItem.Id, so the failed event must carry its item.
		AnalyticsCaller.NewErrorEventError("IAP FAILED Message: "+ e.Message 
																			+" Reason: "+ e.Reason.ToString() 
																			+" Scene: "+Application.loadedLevelName 
																			+" Id: "+e.PurchasedItem.Id );		
		if( this != null ){
			StartCoroutine( "displayResults", "PURCHASE\nFAILED" );
		}else{
			selectedItem = -1;
		}
	}	
	
	/// <summary>
	/// Shows msg on the selected button for four seconds, then restores the default label and
	/// clears selectedItem so the buttons accept clicks again. Callers start it by name through
	/// StartCoroutine's string form.
	/// </summary>
	IEnumerator displayResults(string msg){
		selectedMessage = msg;
		yield return new WaitForSeconds(4.0f);
		selectedMessage = "BUYING...";		
		selectedItem = -1;
	}
	
	/// <summary>
	/// Showing the screen clears any pending selection; hiding it leaves the selection as it is.
	/// </summary>
	public void ToggleIsVisible(){
		isVisible = !isVisible;
		if(isVisible){
			selectedItem = -1;
		}
	}
	
	/// <summary>
	/// With shouldCharge, a purchase of items[4] starts and the redo arrives later through
	/// onPurchased; without it, the redo is sent at once.
	/// </summary>
	public void PurchaseChampRedo(bool shouldCharge){
		if(shouldCharge){
			GetComponent<AudioSource>().PlayOneShot(chime);		
			AnalyticsCaller.NewDesignEvent("Iap:ChampRedo:Clicked", 0);
			Unibiller.initiatePurchase(items[4], string.Empty);		
		}else{
			gameVarsObject.SendMessage("RedoChampionship");
		}
	}
	
	/// <summary>
	/// powerupNum is zero-based: 0, 1 and 2 map to items 5, 6 and 7, and 3 maps to item 9. If
	/// Unibill already counts a purchase of that item, the powerup is granted again without going
	/// to the store and the spend counter still grows. Otherwise a purchase is started.
	/// </summary>
	public void PurchasePowerup(int powerupNum){
		GetComponent<AudioSource>().PlayOneShot(chime);
		Debug.Log("powerupNum: "+powerupNum);	
		int powNum = (5 + powerupNum);
		if(powerupNum == 3){
			powNum = 9;
		}
		int purchaseCount = Unibiller.GetPurchaseCount(items[powNum]);
		if(purchaseCount > 0){
			// Shifting to one-based numbering matches the ActivatePowerup arguments used in
			// onPurchased; for example, 2 becomes 3, which adds 30.
			powerupNum++;
			if(powerupNum == 1){
				updatePersistedPurchaseTotal(1);
				gameVarsObject.SendMessage("ActivatePowerup", 1);
			}else if(powerupNum == 2){
				updatePersistedPurchaseTotal(10);
				gameVarsObject.SendMessage("ActivatePowerup", 2);
			}else if(powerupNum == 3){
				updatePersistedPurchaseTotal(30);
				gameVarsObject.SendMessage("ActivatePowerup", 3);
			}else if(powerupNum == 4){
				updatePersistedPurchaseTotal(2);
				gameVarsObject.SendMessage("ActivatePowerup", 4);
			}
		}else{
			AnalyticsCaller.NewDesignEvent("Iap:PowerupIn" + Application.loadedLevelName + ":Clicked" , powNum);
			Unibiller.initiatePurchase(items[powNum], string.Empty);
		}
				
	}
	
	public void Update()
	{
		// Escape hides the screen only while it is shown.
		if (Input.GetKeyDown(KeyCode.Escape) && isVisible){
            isVisible = false;
        }
	}

	void OnGUI() {
		if(!isVisible){
			return;	
		}
		
		GUI.skin = guiSkin;
		// A lower depth draws this GUI above GUI scripts that use a higher depth.
		GUI.depth = -7;

		int forLoopEnd = 5;
		
		// Buttons are stacked top to bottom and aligned right. x is 75% of screen width (24% width
		// plus a 1% margin), and each row moves down by the row height plus 0.5% of screen height.
		for(int i=0; i<forLoopEnd; i++){
			float x = Screen.width * 0.01f;
			float width = Screen.width * 0.24f;
			Rect position = new Rect(Screen.width - width - x
										, purchasePackageRectNorm.y 
										+ (purchasePackageRectNorm.height 
										+ Screen.height * 0.005f)* i, width, purchasePackageRectNorm.height);
			
			string boxText;
			// Row i maps to item 4-i, except that the top row uses item 8, so the rows give 8, 3,
			// 2, 1 and 0. The label index 4-i reads prices that onBillerReady stored in the same
			// order.
			int selectableItem = (4-i);
			if(selectableItem == 4){
				selectableItem = 8;
			}
			if(selectedItem == selectableItem){
				boxText=selectedMessage;
			}else{
				boxText=purchaseButtonTextValues[ (4-i) ];
			}
			
			// A click is acted on only while no purchase is pending.
			if(GUI.Button(new Rect(position), boxText) && selectedItem == -1){
				GetComponent<AudioSource>().PlayOneShot(chime);
				FlurryAnalytics.Instance().LogEvent("CLICKED_BUY_IAP");
				selectedItem = selectableItem;
				AnalyticsCaller.NewDesignEvent("Iap:GameCash:Clicked", selectableItem);
				Unibiller.initiatePurchase(items[selectableItem], string.Empty);
			}
		
			
		}
	}

	/// <summary>
	/// A null price string becomes empty, and a dollar sign is rewritten, so "$0.99" reads "USD
	/// 0.99".
	/// </summary>
	private string GetFormattedPrice(PurchasableItem pi) {
		String str = pi.localizedPriceString;
		if(str != null){
			str = str.Replace("$", "USD ");
		}else{
			str = string.Empty;
		}
		return  str;
	}

	/// <summary>
	/// Scales a 0..1 rect to pixels and subtracts half the normalized size from each field. On a
	/// 1000x800 screen, (0.01, 0.165, 0.9, 0.16) gives x 9.55, y 131.92, width 899.55 and height
	/// 127.92. OnGUI uses only its y and height.
	/// </summary>
	Rect Normalize(Rect box)
	{
		return new Rect(box.x * Screen.width - box.width * .5f, box.y * Screen.height - box.height * .5f, box.width * Screen.width - box.width * .5f, box.height * Screen.height - box.height * .5f);
	}
}
