/*
 * Runs a uniform selection screen: a grid of uniform textures where the player can equip an
 * unlocked uniform or open a purchase panel for a locked one. Start converts the inspector's
 * fractional, centre-anchored rectangles into pixel rectangles with Utils.Normalize, scales font
 * sizes to the screen width, reads the equipped uniform from GameVars, halves the price on
 * Thursdays and restores saved unlocks from MyPrefs. OnGUI draws either the grid or the purchase
 * panel, depending on whether itemBeingPurchased is negative. A successful purchase unlocks and
 * saves the uniform, plays sounds through a coroutine and equips it through SetCurrentUni.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class UniformConfig : MonoBehaviour
{
	
	public GUISkin guiSkin;	
	/// <summary>
	/// Each public Rect is set in screen fractions with x and y as its centre; its private
	/// Normalized partner holds the pixel version that OnGUI draws with.
	/// </summary>
	public Rect area;
	public LabelScreenTitle labelScreenTitle;
	private Rect areaNormalized;
	
	public Rect box;
	private Rect boxNormalized;
	
	public Rect currentBox;
	private Rect currentBoxNormalized;
	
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
	
	public Texture[] uniforms;
	/// <summary>
	/// These arrays are indexed by uniform number, as is uniforms. OnGUI loops over
	/// uniforms.Length, so uniforms must not have more entries than these arrays. Only the first
	/// two uniforms start unlocked.
	/// </summary>
	private String[] uniformNames = new String[]{"DEFAULT A","DEFAULT B","THE ILLUSIVE","ULTRA PRIDE","UNTOUCHABLE","ELITE FOR LIFE","UNSTOPPABLE","SUPERSONIC","REVOLUTIONARY"};
	private String[] uniformDesc = new String[]{string.Empty,string.Empty,"DYNAMICALLY SIZED, HAND STITCHED, CAREFULLY LETTERED, FREE THREADED, NYLON COLORED, GAME FORMATTED UNIFORM. GUARANTEED TO HAVE YOU PLAYING IN STYLE!","OPTIMUM DOUBLE STITCHED NYLON, EXCLUSIVE STRETCH MESH DESIGNED, SMOOTH COLORED, SILENT SLIPPED SLEEVED, FREE MOVEMENT MAXIMIZED, FULLY CERTIFIED UNIFORM. AN AMAZING LOOK!","HYPER MESH DESIGNED, XXL FREE-STYLE FIT, WAIST-LENGTH, SMOOTH TRIMMED, HAND STITCHED, CUSTOM EMBROIDERED, DUAL FLIPPING, STYLE #29A SUPERSTAR JERSEY. LOOK LIKE A CHAMP, ACT LIKE A CHAMP!","TRIPLE-PLY CUSTOM FIT, TAILORED, DOUBLED DURABILITY, EASY MOVE, PERFECT WAIST,  PRECISE UNIFORM. BE THE BEST, LOOK LIKE THE BEST!","BREATHABLE MESH CONDITIONED, MOBILITY MAXED, THREAD REINFORCED, TRIPLE STITCHED, LASER NYLON COLORED, REAL TIME UNIFORM. WORLD CLASS LOOK!","WATER-REPELLING, TAILOR FIT, PRECISION CUT, MOVEMENT CATALYZED, PRO VENTILATED, FULL EMBROIDERED, PRIDEFULLY STYLED UNIFORM. A MUST HAVE FOR PASSIONATE PLAYERS!","OPEN FEEL CONSTRUCTED, HYPER MESH DESIGNED, DURABILITY COMMISSIONED, DOUBLE ACTIONED, GAME UNIFORM. LOOK LIKE A CHAMPION!"};
	private bool[] uniformAvailability = new bool[]{true,true,false,false,false,false,false,false,false};
	public int selectBoxRows = 3;
	/// <summary>
	/// Sets how the grid wraps: with 3 columns, uniform 4 lands in row 1, column 1.
	/// </summary>
	public int selectBoxCols = 3;
	private int currentNum;
	/// <summary>
	/// Price in credits, reduced to 3750 by Start on a sale day.
	/// </summary>
	private int price = 7500;
	/// <summary>
	/// A value of -1 shows the grid; any other value is the index of the uniform in the open
	/// purchase panel.
	/// </summary>
	private int itemBeingPurchased = -1;
	
	private GameVars gameVars;
	private Credit credit;
	private bool onSale=false; 
	
	public void Start ()
	{
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		
		currentBoxNormalized = Utils.Normalize(currentBox);
		currentNameBoxNormalized = Utils.Normalize(currentNameBox);
		
		selectBoxNormalized = Utils.Normalize(selectBox);
		
		purchaseAreaNormalized = Utils.Normalize(purchaseArea);
		purchaseBoxNormalized = Utils.Normalize(purchaseBox);
		
		purchaseItemBoxNormalized = Utils.Normalize(purchaseItemBox);
		purchaseItemNameBoxNormalized = Utils.Normalize(purchaseItemNameBox);		
		purchaseItemDescBoxNormalized = Utils.Normalize(purchaseItemDescBox);
		
		purchaseButtonNormalized = Utils.Normalize(purchaseButton);
		cancelButtonNormalized = Utils.Normalize(cancelButton);
		closeBoxNormalized = Utils.Normalize(closeBox);
		
		// Font sizes follow screen width: on an 800 px wide screen, 0.095 gives 76 px, and the
		// cast truncates any fraction.
		guiSkin.GetStyle("purchaseItemName").fontSize=(int)(0.095f*Screen.width);
		guiSkin.GetStyle("purchaseItemDesc").fontSize=(int)(0.025f*Screen.width);
		guiSkin.GetStyle("purchaseButton").fontSize=(int)(0.055f*Screen.width);
		guiSkin.GetStyle("cancelButton").fontSize=(int)(0.035f*Screen.width);
		guiSkin.GetStyle("standardPrice").fontSize=(int)(0.055f*Screen.width);
		guiSkin.GetStyle("previousPrice").fontSize=(int)(0.04f*Screen.width);
		guiSkin.GetStyle("previousPriceSlash").fontSize=(int)(0.04f*Screen.width);
		guiSkin.GetStyle("salePrice").fontSize=(int)(0.055f*Screen.width);
		
		// Needs an object named GameVars that carries both the GameVars and Credit components.
		gameVars = (GameVars)GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		credit = (Credit)gameVars.GetComponent(typeof(Credit));
		
		currentNum = gameVars.currentUniform;
		
		// Uses the device's local clock.
		if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Thursday) onSale = true;
		if (onSale) {
			// Integer division, so 7500 becomes 3750. This runs once in Start, so the price is
			// halved only once.
			price /= 2;
			labelScreenTitle.txt = "JERSEYS 50% OFF! (SALE ENDS TODAY)";
			labelScreenTitle.style = "sale";
		}
		// Any stored value above zero unlocks the matching uniform. Saved data never locks the two
		// default uniforms.
		for(int i=0;i<uniformAvailability.Length;i++) if (MyPrefs.GetInt("UNI_AVAIL_"+i, false) > 0) uniformAvailability[i] = true;
	}
	
	public void Update ()
	{
	}
	
	public void OnGUI ()
	{
		GUI.skin = guiSkin;
		if (itemBeingPurchased < 0){
			GUI.BeginGroup(areaNormalized);
				
				GUI.Box(boxNormalized, "");
			
				// The cast requires every uniform texture to be a Texture2D.
				GUI.skin.GetStyle("currentUniform").normal.background = (Texture2D)uniforms[currentNum];
				GUI.Box(currentBoxNormalized, "", "currentUniform");
				GUI.Box(currentNameBoxNormalized, uniformNames[currentNum], "currentName");
				
				for(int i=0;i<uniforms.Length;i++) {
					bool isCurrent = i == currentNum;
					bool isAvailable = uniformAvailability[i];
					
					String style = "";
					if (isCurrent) style = "selectBoxCurrent";
					else if (isAvailable) style = "selectBoxAvailable";
					else  {
						// Dims locked cells to 25% alpha. The alpha is reset to 1 after each cell
						// so the dimming does not spread to later cells.
						var color = GUI.color;
						color.a = 0.25f;
						GUI.color = color;
						style = "selectBoxUnAvailable";
					}
					
					var currentRect = selectBoxNormalized;
					// i/selectBoxCols is already integer division, so with 3 columns i=7 gives row
					// 2 and col 1.
					float row=Mathf.Floor(i/selectBoxCols);
					float col=i-(row*selectBoxCols);
					// Each cell is selectBox's pixel rectangle shifted by whole cell widths and
					// heights.
					var boxRect = new Rect(currentRect.x+((currentRect.width)*col),currentRect.y+((currentRect.height)*row),currentRect.width,currentRect.height);
					
					// Clicking the equipped uniform does nothing; an unlocked one is equipped, and
					// a locked one opens the purchase panel.
					if (GUI.Button(boxRect,new GUIContent("",uniforms[i]),style) && i != currentNum) {
						GameObject.Find("MenuSounds").SendMessage("Play_select");
						if (isAvailable) SetCurrentUni(i);
						else itemBeingPurchased = i;
					}
					
					var opaqueColor = GUI.color;
					opaqueColor.a = 1;
					GUI.color = opaqueColor;
				}
			GUI.EndGroup();
		}
		else {
			// Draws the panel in front of other GUI.
			GUI.depth = -1;
			GUI.BeginGroup(purchaseAreaNormalized);				
				GUI.Box(closeBoxNormalized,"","BackgroundButton");
				GUI.Box(purchaseBoxNormalized,"","purchaseBox");
				
				// These two rectangles are recomputed every frame from the current Screen size,
				// unlike the rest, which are computed once in Start.
				purchaseItemNameBoxNormalized = Utils.Normalize(purchaseItemNameBox);				
				purchaseItemDescBoxNormalized = Utils.Normalize(purchaseItemDescBox);
				
				GUI.Box(purchaseItemNameBoxNormalized,uniformNames[itemBeingPurchased],"purchaseItemName");
				GUI.Box(purchaseItemDescBoxNormalized,uniformDesc[itemBeingPurchased],"purchaseItemDesc");
				
				GUI.skin.GetStyle("purchaseItem").normal.background = (Texture2D)uniforms[itemBeingPurchased];
				GUI.Box(purchaseItemBoxNormalized,"","purchaseItem");
				
				if (GUI.Button(purchaseButtonNormalized,"","purchaseButton")){
					GameObject.Find("MenuSounds").SendMessage("Play_select");
					// Only a true result from SpendCredits unlocks the uniform; resetting
					// itemBeingPurchased afterwards closes the panel.
					if (credit.SpendCredits(price,"uniform","uniform"+itemBeingPurchased)){
						uniformAvailability[itemBeingPurchased] = true;
						MyPrefs.SetInt("UNI_AVAIL_"+itemBeingPurchased,1,true);
						StartCoroutine_Auto(PlayPurchasedSounds());
						SetCurrentUni(itemBeingPurchased);
						FlurryAnalytics.Instance().LogEvent("PURCHASED_UNI_"+itemBeingPurchased);			
						itemBeingPurchased = -1;
					}
					else {
						// When credits are short, the panel stays open and the cash popup is
						// toggled on top of it.
						var cashPopup = GameObject.Find("PopupBuyCashBox");
						cashPopup.SendMessage("ToggleIsVisible");
						cashPopup.SendMessage("SetTitle","MORE CASH REQUIRED");
						FlurryAnalytics.Instance().LogEvent("MORE_CASH_REQ_UNI");
					}
				}				
				// Insets the price label by 12% on each side: a 200 px button gives a 24 px offset
				// and a 152 px label.
				var offset = purchaseButtonNormalized.width*0.12f;				
				var priceRect = new Rect(purchaseButtonNormalized.x+offset,purchaseButtonNormalized.y,purchaseButtonNormalized.width-(offset*2),purchaseButtonNormalized.height);				
				if (onSale) {
					// price*2 gives back the pre-sale figure, 3750*2 = 7500.
					GUI.Label(priceRect,"$"+String.Format("{0:n0}",(price*2)),"previousPrice");
					GUI.Label(priceRect,"------","previousPriceSlash");
					GUI.Label(priceRect,"$"+String.Format("{0:n0}",price),"salePrice");
				}
				else GUI.Label(priceRect,"$"+String.Format("{0:n0}",price),"standardPrice");
				
				if (GUI.Button(cancelButtonNormalized,"NO THANKS","cancelButton")){
					itemBeingPurchased = -1;
					GameObject.Find("MenuSounds").SendMessage("Play_select");
				}
				
				// Handled before the close-box button, this empty button takes clicks inside the
				// purchase box, so they do not also close the panel.
				if (GUI.Button(purchaseBoxNormalized,"")){}
				if (GUI.Button(closeBoxNormalized,"")){
					itemBeingPurchased = -1;
					GameObject.Find("MenuSounds").SendMessage("Play_select");
				}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Keeps the equipped uniform in step across three places: this screen, the CURRENT_UNI
	/// preference and GameVars.
	/// </summary>
	public void SetCurrentUni (int num)
	{
		currentNum = num;
		MyPrefs.SetInt("CURRENT_UNI",num,false);
		gameVars.currentUniform = num;
	}
	
	/// <summary>
	/// Plays two purchase sounds 0.4 seconds apart; the purchase handler runs it with
	/// StartCoroutine_Auto.
	/// </summary>
	public IEnumerator PlayPurchasedSounds ()
	{
		GameObject.Find("MenuSounds").SendMessage("Play_light_sabor");
		yield return (new WaitForSeconds(0.4f));
		GameObject.Find("MenuSounds").SendMessage("Play_golden_chimes");
	}
}
