/*
 * Lists powerups for sale as rows, each with an icon, name, description and either a price or an
 * ACTIVATED button. SetPowerups rebuilds the row rects and items from the given list, and OnGUI
 * draws at most five of them each frame. Tapping a price sends the row index to the
 * PopupBuyCashBox object and marks the row "BUYING...", so a second tap sends nothing.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class DisplayPowerups : MonoBehaviour {
	public GUISkin guiSkin;
	
	public Rect area;
	private Rect areaNormalized;
	
	public Texture[] icons;
	
	public Rect box;
	private Rect boxNormalized;
	
	public int rowMargin;
	
	public Rect powerupBox;
	
	private Array allItems;
	private Array ownedItems;
	
	private string displayString;
	
	private Array ownedPowerupBoxesNormalized;
	private Array allPowerupBoxesNormalized;
	
	private Powerups powerups;
	
	/// <summary>
	/// Set to 5 in the constructor. Rows beyond it are not drawn.
	/// </summary>
	private int MAX_ON_SCREEN;
	private Powerup selectedPowerup;
	
	public DisplayPowerups() {
		MAX_ON_SCREEN = 5;
	}

	private string skillTxtForTeam;
	
	private GameVars gameVars;
	
	private float buttonWidth;
	
	public virtual void Start() {
		gameVars = (GameVars) GameObject.Find("GameVars").GetComponent(typeof(GameVars));
		
		buttonWidth = 0.24f * Screen.width;
		guiSkin.button.fontSize = (int) (0.038f * Screen.width);
		guiSkin.label.fontSize  = (int) (0.081f * Screen.width);
		guiSkin.box.fontSize  = (int) (0.055f * Screen.width);
		
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize (box);
		
		powerups = (Powerups) gameObject.GetComponent(typeof(Powerups));
		
		skillTxtForTeam = string.Empty;
		
		guiSkin.GetStyle("powerupName").fontSize = (int) (0.065f * Screen.width);
		guiSkin.GetStyle("description").fontSize = (int) (0.03f * Screen.width);
		guiSkin.GetStyle("OwnedPlayer").fontSize = (int) (0.042f * Screen.width);
	}
	
	public virtual void Update() {		
	}
	
	public virtual void SetPowerups(Array ownedItems, Array allItems) {
		// The lists are rebuilt on every call, so repeated calls replace the rows rather than
		// append to them. ownedItems is left empty, so startPos below is 0.
		this.allItems = new Array();
		this.ownedItems = new Array();
		ownedPowerupBoxesNormalized = new Array();
		allPowerupBoxesNormalized = new Array();
		
		displayString = string.Empty;
		
		SetItemsAndBoxes(allItems, this.allItems, allPowerupBoxesNormalized, false, this.ownedItems.length);
	}
	
	public virtual void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.BeginGroup(areaNormalized);
		
		CreateItemRows(allPowerupBoxesNormalized, allItems);
		
		GUI.EndGroup();
	}
	
	public virtual void CreateItemRows(Array boxes, Array items) {
		// Rows and items share indices because SetItemsAndBoxes pushes them together. Icons are
		// also picked by row index, so the icons array must follow the same order.
		for(var i = 0; i < boxes.length && i < MAX_ON_SCREEN; i++) {
			var currentPowerup = (Powerup) items[i];
			var boxNorm = (Rect) (boxes[i]);
			
			GUI.Box(boxNorm, new GUIContent(string.Empty, icons[i]), "RowBox");
			
			var textPos = new Rect(boxNorm.x + Screen.width * 0.3f, boxNorm.y, 0, boxNorm.height);
			GUI.Box (textPos, currentPowerup.name, "powerupName");
			
			var descPos = new Rect(boxNorm.x + Screen.width * 0.31f, boxNorm.y + Screen.height * 0.065f, Screen.width * 0.45f, boxNorm.height * 0.75f);
			GUI.Box(descPos, currentPowerup.desc, "description");
			
			// Buttons sit at the right edge, ending 2% of the screen width short of it, in the
			// strip that the row box leaves free.
			var buttonPos = new Rect(Screen.width - buttonWidth, boxNorm.y, buttonWidth - Screen.width * 0.02f, boxNorm.height);
			
			// Owned and just-purchased rows show an ACTIVATED button whose click does nothing.
			if(currentPowerup.owned) {
				if(GUI.Button(buttonPos, "ACTIVATED", "OwnedPlayer")) {
				}
			} else if (!currentPowerup.justPurchased) {
				if(GUI.Button(buttonPos, currentPowerup.price)) {
					GameObject.Find("MenuSounds").SendMessage("Play_select");
					var box = GameObject.Find("PopupBuyCashBox");
					// The row index i is sent, so the receiver identifies the powerup by its row
					// position. The "BUYING..." price stops later taps from sending a second
					// request.
					if(currentPowerup.price != "BUYING...") {
						box.SendMessage("PurchasePowerup", i);
						currentPowerup.price = "BUYING...";
					}
				}
			} else {
				if(GUI.Button(buttonPos, "ACTIVATED", "OwnedPlayer")) {
				}
			}
		}
	}
	
	/// <summary>
	/// Plays two purchase sounds 0.4 seconds apart. It must be run with StartCoroutine.
	/// </summary>
	public virtual IEnumerator PlayPurchasedSounds() {
		GameObject.Find("MenuSounds").SendMessage("Play_light_sabor");
		yield return new WaitForSeconds(.4f);
		GameObject.Find("MenuSounds").SendMessage("Play_golden_chimes");
	}

	public virtual void SetItemsAndBoxes(Array itemsPassed, Array items, Array boxes, bool owned, int startPos) {
		for(var i = 0; i < itemsPassed.length; i++) {
			var item = (Powerup) itemsPassed[i];
			// Row height mixes a pixel term with a fraction. powerupBox.height 0.15 on a
			// 1000-pixel screen gives 150 − 0.075 ≈ 149.9 pixels.
			var height = (powerupBox.height * Screen.height) - (powerupBox.height * 0.5f);
			buttonWidth = 0.24f * Screen.width;
			
			// items.length grows as each item is pushed, so it serves as the row index. With
			// startPos 0, the third row sits 2 × (height + rowMargin) below the first.
			var rowBox = new Rect((powerupBox.x * Screen.width) - (powerupBox.width * 0.5f), (powerupBox.y * Screen.height) - (powerupBox.height * 0.5f) + ((height + rowMargin) * (items.length + startPos)), Screen.width - buttonWidth, height);
			boxes.Push(rowBox);
			items.push(item);
		}
	}
}
