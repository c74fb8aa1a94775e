/*
 * Keeps a saved string of '1'/'0' ownership flags, one per catalogue position, and sells equipment
 * for credits. Start loads the flags from MyPrefs under EQUIPMENT_KEY, or seeds and saves the
 * starter mask when nothing is stored, then sends owned and not-owned lists to the display
 * component. BuyItem spends credits through the Credit component and, on success, sets one flag
 * and saves the mask. The ownership lists and the stat-bonus sum rebuild the catalogue with
 * GetEquipmentItems and pair each entry's position with the flag at that same position, so
 * catalogue order and mask positions must stay aligned. Ownership checks read the cached bitMask
 * field: Start, a successful BuyItem and GetEquipmentBonusForType refresh it from storage, and
 * OwnsEquipmentAtPos loads it lazily while it is still null.
 */
using UnityEngine;

[System.Serializable]
public partial class Equipment : MonoBehaviour {

	/// <summary>
	/// Storage key for the ownership mask, shared by Start, NeverPurchasedItem, BuyItem,
	/// OwnsEquipmentAtPos and GetEquipmentBonusForType. If this key is changed, an existing save is
	/// no longer found, and the next Start seeds the starter mask under the new key.
	/// </summary>
	public static string EQUIPMENT_KEY = "EQUIPMENT";
	/// <summary>
	/// The TYPE_ values choose which stat GetEquipmentBonusForType sums. The numbers do not follow
	/// declaration order (strength is 0 and agility is 1). They are compared by value, so each one
	/// only has to differ from the other four.
	/// </summary>
	public static int TYPE_AGILITY = 1;
	public static int TYPE_STRENGTH = 0;
	public static int TYPE_SPEED = 2;
	/// <summary>
	/// No catalogue entry assigns technique, so selecting TYPE_TECHNIQUE adds only what
	/// EquipmentItem itself holds in that field.
	/// </summary>
	public static int TYPE_TECHNIQUE = 3;
	/// <summary>
	/// Every catalogue entry that sets size also sets playerType to 1, so only that player type
	/// gets a size bonus from the entries set up here.
	/// </summary>
	public static int TYPE_SIZE = 4;
	
	/// <summary>
	/// Each character is one item's ownership flag, indexed by catalogue position, with '1' meaning
	/// owned. Here the first three catalogue entries (ids 0, 1 and 2) start as owned.
	/// </summary>
	private static string defaultBitMask = "11100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
	
	/// <summary>
	/// Cached copy of the stored mask, and the value that OwnsEquipmentAtPos and both list builders
	/// read. It stays null until Start runs or OwnsEquipmentAtPos loads it. It only picks up
	/// changes made in storage when one of the methods that re-read it runs.
	/// </summary>
	private string bitMask;
	/// <summary>
	/// Taken from this same GameObject in Start and may be null. When it is null,
	/// UpdateEquipmentDisplay does nothing.
	/// </summary>
	private DisplayEquipment displayEquipment;
	private GameVars gameVars;
	/// <summary>
	/// Taken from the GameVars object in Start. BuyItem calls it without a null check, so BuyItem
	/// relies on Start having run first.
	/// </summary>
	private Credit credit;
	
	/// <summary>
	/// GameVars must exist in the scene with both GameVars and Credit attached, because the lookups
	/// are used without a null check. DisplayEquipment is optional, and UpdateEquipmentDisplay
	/// skips the refresh when it is absent.
	/// </summary>
	public void Start () {
		GameObject gameVarsObj = GameObject.Find("GameVars");
		gameVars = (GameVars)gameVarsObj.GetComponent(typeof(GameVars));
		credit = (Credit)gameVarsObj.GetComponent(typeof(Credit));
		// The display is looked up on this component's own GameObject, not on the GameVars object
		// that supplies the other two references.
		displayEquipment = (DisplayEquipment)gameObject.GetComponent(typeof(DisplayEquipment));
		// The ownership mask is loaded before the display refresh below, because ownership checks
		// depend on it.
		bitMask = MyPrefs.GetString(EQUIPMENT_KEY, false);
		// An empty stored string is treated as no save yet, so it is seeded with the default mask.
		// The mask is written back at once so later reads, including static ones, see the same
		// value.
		if(bitMask.Length < 1) {
			bitMask = defaultBitMask;
			MyPrefs.SetString(EQUIPMENT_KEY, bitMask, false);
		}
		UpdateEquipmentDisplay();
	}
	
	/// <summary>
	/// This is static and reads the stored value directly, so it works without a live Equipment
	/// instance.
	/// </summary>
	public static bool NeverPurchasedItem() {
		string bitMask = MyPrefs.GetString(EQUIPMENT_KEY, false);
		// Worked cases: nothing stored gives true, and the untouched starter mask gives true.
		// After buying item 5 the flag at position 5 becomes '1', the mask no longer equals the
		// default, and the result is false. Buying one of the starter items 0 to 2 rewrites a '1'
		// that is already there, so the mask still equals the default and the result stays true.
		return (bitMask.Length < 1 || bitMask == defaultBitMask);
	}
	
	/// <summary>
	/// itemId is the catalogue index, the same value as EquipmentItem.id. It must be below the mask
	/// length, or string.Remove throws ArgumentOutOfRangeException after the credits were already
	/// spent.
	/// </summary>
	public bool BuyItem(int itemId, int itemPrice, bool isReturner) {
		// The tag only labels the spend passed to SpendCredits; it does not change which item is
		// granted.
		string tag = "blocker";
		if(isReturner) {
			tag = "returner";
		}
		// Credits are spent first, and the mask is only changed when the spend succeeds. A failed
		// spend leaves ownership untouched and returns false.
		if(credit.SpendCredits(itemPrice, "equipment", tag)) {
			// The stored mask is re-read here rather than trusting the cached field, so changes
			// written elsewhere since Start are kept.
			bitMask = MyPrefs.GetString(EQUIPMENT_KEY, false);
			// Remove followed by Insert swaps exactly one character at itemId and keeps the mask
			// length unchanged. For example, itemId 5 turns "111000..." into "111001...".
			bitMask = bitMask.Remove(itemId, 1);
			// Insert writes '1' whether or not the flag was already set. BuyItem does not check
			// ownership, so buying an owned item still spends the credits and leaves the mask
			// unchanged. The amount charged is itemPrice as passed by the caller, not looked up
			// from the catalogue entry.
			bitMask = bitMask.Insert(itemId, "1");
			// The new mask is both saved and kept in the field, so this instance sees the purchase
			// in ownership checks without another read. Start and the reads pass false as the last
			// argument, while this save passes true. The display is not refreshed here, so a
			// caller that wants the item to move lists calls UpdateEquipmentDisplay after a true
			// result.
			MyPrefs.SetString(EQUIPMENT_KEY, bitMask, true);
			return true;
		}
		// Reached when SpendCredits reports failure. Neither the cached field nor the stored mask
		// has been touched at this point.
		return false;
	}
	
	/// <summary>
	/// This does nothing when no DisplayEquipment sits on this GameObject. Otherwise it hands over
	/// owned and not-owned lists built from a fresh catalogue.
	/// </summary>
	public void UpdateEquipmentDisplay() {
		if(displayEquipment != null) {
			// Both lists read the same cached mask with no re-read between the two calls. Each
			// catalogue position therefore lands in exactly one list, even though each call builds
			// its own catalogue copy.
			var ownedItems = GetOwnedEquipmentItems();
			var notOwnedItems = GetNotOwnedEquipmentItems();
			displayEquipment.SetEquipmentItems(ownedItems, notOwnedItems);
		}
	}
	
	void Update () {

	}
	
	/// <summary>
	/// Reports whether the flag at a catalogue position is '1'. When called before Start, the first
	/// call loads the mask from storage into the field, and later calls reuse that field.
	/// </summary>
	public bool OwnsEquipmentAtPos(int pos) {
		if(bitMask == null)
			bitMask = MyPrefs.GetString(EQUIPMENT_KEY, false);
		// The length test runs first, so positions past the end of the mask count as not owned
		// instead of throwing. With mask "111000", pos 2 gives true, pos 3 gives false and pos 50
		// gives false. Only the character '1' counts as owned. A negative pos passes the length
		// test and then makes the indexer throw.
		return pos < bitMask.Length && bitMask[pos] == '1';
	}
	
	/// <summary>
	/// Returns owned items in catalogue order. Each call rebuilds the whole catalogue, so the items
	/// returned are new objects every time.
	/// </summary>
	public UnityScript.Lang.Array GetOwnedEquipmentItems() {
		UnityScript.Lang.Array equipmentItems = GetEquipmentItems();
		UnityScript.Lang.Array ownedItems = new UnityScript.Lang.Array();
		// The loop index is used as the mask position. This holds only because each item's id
		// equals its index in the catalogue.
		for(int i=0; i < equipmentItems.length; i++) {
			// The check reads the cached field, so the result reflects the mask as of Start, the
			// last successful BuyItem or the last bonus query, not a fresh read from storage.
			if (OwnsEquipmentAtPos(i)) {
				ownedItems.push(equipmentItems[i]);
			}
		}
		return ownedItems;
	}
	
	/// <summary>
	/// This is the complement of GetOwnedEquipmentItems over the same catalogue, so together the
	/// two lists hold every item exactly once.
	/// </summary>
	public UnityScript.Lang.Array GetNotOwnedEquipmentItems() {
		UnityScript.Lang.Array equipmentItems = GetEquipmentItems();
		UnityScript.Lang.Array notOwnedItems = new UnityScript.Lang.Array();
		for(int i=0; i < equipmentItems.length; i++) {
			// This is the negated test over the same positions. Catalogue entries that lie past
			// the end of the mask always land here.
			if (!OwnsEquipmentAtPos(i)) {
				notOwnedItems.push(equipmentItems[i]);
			}
		}
		return notOwnedItems;
	}
	
	/// <summary>
	/// Sums one stat across owned items whose playerType matches. equipmentType is one of the TYPE_
	/// constants; any other value adds nothing and returns 0.
	/// </summary>
	public int GetEquipmentBonusForType(int equipmentType, int playerType) {
		int bonusAmount = 0;
		UnityScript.Lang.Array ownedEquipment = GetOwnedEquipmentItems();
		
		// The ownership list above was already built, and this refreshes the cached mask field for
		// later calls.
		bitMask = MyPrefs.GetString(EQUIPMENT_KEY, false);
		for(int i=0; i < ownedEquipment.length; i++) {
			// The cast holds because GetEquipmentItems pushes only EquipmentItem objects.
			EquipmentItem item = (EquipmentItem)ownedEquipment[i];
			// Items of another player type add nothing, even when they are owned.
			if(item.playerType == playerType) {
				// equipmentType is the same on every pass, so the same branch is taken for every
				// matching item. Worked case with the starter mask, TYPE_STRENGTH (0) and
				// playerType 0: RIB VEST adds its strength of 3, while SIZE BARS is skipped
				// because its playerType is 1.
				if (equipmentType == TYPE_AGILITY) {
					bonusAmount += item.agility;
				} else if(equipmentType == TYPE_STRENGTH) {
					bonusAmount += item.strength;
				} else if (equipmentType == TYPE_SPEED) {
					bonusAmount += item.speed;
				} else if (equipmentType == TYPE_SIZE) {
					bonusAmount += item.size;
				} else if (equipmentType == TYPE_TECHNIQUE) {
					bonusAmount += item.technique;
				}
			}
			
		}
		// The result is 0 when no owned item matches the player type, or when equipmentType
		// matches none of the five constants.
		return bonusAmount;
	}
	
	/// <summary>
	/// Builds the full catalogue from scratch on every call. The position of each entry is its id
	/// and its index into the saved ownership mask.
	/// </summary>
	public UnityScript.Lang.Array GetEquipmentItems() {
		// A new array and new items are made on every call, so a caller can change what it
		// receives without affecting any other caller's copy.
		UnityScript.Lang.Array equipmentItems = new UnityScript.Lang.Array();
		
		// This entry and the next two are the ones the starter mask marks as owned.
		EquipmentItem item = new EquipmentItem();
		// This entry and the next one set no price. They are handed out through the starter mask
		// rather than bought.
		item.name = "RIB VEST";
		item.strength = 3;
		item.playerType = 0;
		// The id is read before push, so it equals this entry's index: 0 here, 1 for the next, and
		// so on.
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		// The local variable is reused, but each entry gets its own new object before it is
		// pushed. If the new were dropped, the same object would be pushed twice and the later
		// field values would overwrite the earlier entry.
		item = new EquipmentItem();
		item.name = "SIZE BARS";
		item.size = 4;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		// From this entry up to POWER BRACES, most entries do not assign playerType and keep
		// whatever EquipmentItem starts with. RIB VEST and HARDWARE KIT set it to 0 explicitly.
		item = new EquipmentItem();
		item.name = "HYPER VISOR";
		item.speed = 1;
		item.price = 200;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HARDWARE KIT";
		item.strength = 1;
		item.playerType = 0;
		item.price = 350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HYDRO PLATS";
		item.speed = 1;
		item.price = 350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO FACEMASK";
		item.agility = 1;
		item.price = 550;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ELITE GIRDLE";
		item.strength = 1;
		item.price = 650;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "VISOR GLOSS";
		item.price = 650;
		item.speed = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "T SKULL CAP";
		item.agility = 1;
		item.price = 750;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// Prices in this part are not in ascending order: this entry costs 600 right after one at
		// 750. The owned and not-owned lists keep catalogue order, not price order.
		item = new EquipmentItem();
		item.name = "VISOR DEFOG";
		item.agility = 1;
		item.price = 600;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HYPER MOUTHGUARD";
		item.strength = 1;
		item.price = 750;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		
		// A second VISOR DEFOG. It has id 11 and price 850, while the earlier one has id 9 and
		// price 600. Names are not unique, so code that buys or looks up an item must use its id,
		// never its name.
		item = new EquipmentItem();
		item.name = "VISOR DEFOG";
		item.agility = 1;
		item.price = 850;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HELMET GLOSS";
		item.speed = 1;
		item.price = 800;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CLEET CLAWS";
		item.agility = 1;
		item.price = 900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "GIRDLE INSERTS";
		item.strength = 1;
		item.price = 950;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SOCK STRIPES";
		item.speed = 1;
		item.price = 850;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "GLOVE LINING";
		item.agility = 1;
		item.price = 1000;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE HELMET";
		item.strength = 1;
		item.price = 1100;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "FACEMASK LIQUID";
		item.speed = 1;
		item.price = 1200;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CHIN GELL";
		item.agility = 1;
		item.price = 950;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "IMPACT HANDLER";
		item.strength = 1;
		item.price = 1100;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HELMET COVER";
		item.speed = 1;
		item.price = 1150;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "TRAINER FOOTBALLS";
		item.agility = 1;
		item.price = 1250;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HERO FACEGUARD";
		item.strength = 1;
		item.price = 1250;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "GLOVE BRIGHTEN";
		item.speed = 1;
		item.price = 1250;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO TOWEL";
		item.agility = 1;
		item.price = 1350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE GLOVES";
		item.strength = 1;
		item.price = 1550;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CUSTOM FITTERS";
		item.speed = 1;
		item.price = 1600;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T EYE BLACK";
		item.agility = 1;
		item.price = 1700;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "INSTANT COMPRESSOR";
		item.strength = 1;
		item.price = 1650;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO SHIVERS";
		item.speed = 1;
		item.price = 1850;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "PRO HAND WARMER";
		item.agility = 1;
		item.price = 1950;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CHIN STRAP X";
		item.strength = 1;
		item.price = 1950;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ELECTRO INSERTS";
		item.speed = 1;
		item.price = 1950;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "COLD PAD";
		item.agility = 1;
		item.price = 2500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ARMOR SLEEVES";
		item.strength = 1;
		item.price = 2500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "FOREARM SLEEVES";
		item.speed = 1;
		item.price = 2500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE LEG SLEEVES";
		item.agility = 1;
		item.price = 2200;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CARBON SUPPLY";
		item.strength = 1;
		item.price = 2300;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PAD GLOSS";
		item.speed = 1;
		item.price = 2150;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "SUPER CUP";
		item.agility = 1;
		item.price = 2500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SLEEVE PADDERS";
		item.strength = 1;
		item.price = 2350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "LAZER BRIEFS";
		item.speed = 1;
		item.price = 2350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "MOUTH DESTRAP";
		item.agility = 1;
		item.price = 2350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T KNEE PADS";
		item.strength = 1;
		item.price = 2350;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "TRAINING HURDLES";
		item.speed = 1;
		item.price = 2450;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE STEP-OVERS";
		item.agility = 1;
		item.price = 2750;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T ELBOW PADS";
		item.strength = 1;
		item.price = 2750;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SPEED LADDER";
		item.speed = 1;
		item.price = 2900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "REACTION BELTS";
		item.agility = 1;
		item.price = 2900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "WRIST GUIDES";
		item.strength = 1;
		item.price = 2900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		// Adding, removing or reordering an entry anywhere above the end shifts the id of every
		// later entry. Saved masks would then mark different items as owned, so new entries go at
		// the end.
		item.name = "SPEED SLED";
		item.speed = 1;
		item.price = 2900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "AGILITY POLES";
		item.agility = 1;
		item.price = 2900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "RESISTORS";
		item.strength = 1;
		item.price = 3200;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SPIN MACHINE";
		item.speed = 1;
		item.price = 3500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "AGILITY CONES";
		item.agility = 1;
		item.price = 3500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "POWER WHEEL";
		item.strength = 1;
		item.price = 3500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SPEED CHUTE";
		item.speed = 1;
		item.price = 3500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "JUMP TRAINER";
		item.agility = 1;
		item.price = 3800;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE BACK PLATE";
		item.strength = 1;
		item.price = 4200;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO SIDE BIKE";
		item.speed = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "REACTION BALL";
		item.agility = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CHEST GUARD";
		item.strength = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BALANCE BOARD";
		item.agility = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HERO COLLAR";
		item.strength = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "COLLAR COVER";
		item.strength = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T SHOULDER PADS";
		item.strength = 1;
		item.price = 5500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO SNAPINS";
		item.strength = 1;
		item.price = 6500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "THIGH PADS";
		item.strength = 1;
		item.price = 7500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "POWER BRACE";
		item.strength = 1;
		item.price = 7500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SUPER SHIELDS";
		item.strength = 1;
		item.price = 7500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "POWER SLED";
		item.strength = 1;
		item.price = 9500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BLOCKING SQUARE";
		item.strength = 1;
		item.price = 12500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "POWER BOX SET";
		item.strength = 1;
		item.price = 15500;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "X MEDICINE BALL";
		item.strength = 1;
		item.price = 18800;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// Last entry before the block whose entries all set playerType to 1. At 99900 it is also
		// the most expensive entry in this first block.
		item = new EquipmentItem();
		item.name = "TRIPLE RESISTOR";
		item.strength = 1;
		item.price = 99900;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// From here on, entries set playerType = 1, so their bonuses only count for that player
		// type in GetEquipmentBonusForType.
		item = new EquipmentItem();
		item.name = "POWER BRACES";
		item.strength = 1;
		item.price = 200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HERO BENCH";
		item.size = 1;
		item.price = 350;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HERO COLLARS";
		item.strength = 2;
		item.price = 650;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CHEST EXPANDER";
		item.size = 1;
		item.price = 450;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// This name also appears earlier in the first block, with different stats and player type.
		// Several names repeat across the two blocks (RESISTORS, T KNEE PADS, PRO SNAPINS and
		// others), and each copy has its own id and its own ownership flag.
		item = new EquipmentItem();
		item.name = "WRIST GUIDES";
		item.strength = 1;
		item.price = 450;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SIZE SLED";
		item.size = 3;
		item.price = 950;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "RESISTORS";
		item.strength = 1;
		item.price = 550;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BULK BUILDER";
		item.strength = 1;
		item.price = 650;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CHEST GUARDS";
		item.strength = 2;
		item.price = 1450;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "EGO BOOST";
		item.size = 2;
		item.price = 1350;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T KNEE PADS";
		item.strength = 2;
		item.price = 1500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "X SANDBAGS";
		item.size = 2;
		item.price = 1750;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ELITE BACK PLATE";
		item.strength = 1;
		item.price = 900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "GRIPPERS";
		item.size = 2;
		item.price = 1750;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "COLLAR COVER";
		item.strength = 2;
		item.price = 1850;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "BULK BUILDER II";
		item.size = 2;
		item.price = 1900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO SNAPINS";
		item.strength = 2;
		item.price = 2000;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SIZE SLED II";
		item.size = 2;
		item.price = 2000;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "T THIGH PADS";
		item.strength = 2;
		item.price = 2200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BODY BUILDER";
		item.size = 2;
		item.price = 2450;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SUPER SHIELDS";
		item.strength = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "SIZE BARS";
		item.size = 2;
		item.price = 2950;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "STRENGTH SLEDS";
		item.strength = 2;
		item.price = 2750;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

	
		// This entry costs 1250 among neighbours at 2500 to 2950, another case where catalogue
		// position, not price, decides the list order.
		item = new EquipmentItem();
		item.name = "GIANT JUICE";
		item.size = 1;
		item.price = 1250;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T ELBOW PADS";
		item.strength = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BULK BUILDER III";
		item.size = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "BLOCKING SQUARES";
		item.strength = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO VITAMIN";
		item.size = 2;
		item.price = 2750;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "STRENGTH BOX SET";
		item.strength = 2;
		item.price = 2800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
	
		item = new EquipmentItem();
		item.name = "VIPER OMELET";
		item.size = 2;
		item.price = 2600;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T MEDICINE BALLS";
		item.strength = 2;
		item.price = 2700;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "MONSTER SKIN";
		item.size = 2;
		item.price = 2600;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "TRIPLE RESISTORS";
		item.strength = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HERO BENCH II";
		item.size = 2;
		item.price = 2500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "T SHOULDER PADS";
		item.strength = 2;
		item.price = 2650;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "EGO BOOST II";
		item.size = 2;
		item.price = 2800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HARDWARE KIT";
		item.strength = 2;
		item.price = 2750;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "MONSTER SKIN II";
		item.size = 2;
		item.price = 2800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ELITE GIRDLE";
		item.strength = 2;
		item.price = 2800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO VITAMIN II";
		item.size = 2;
		item.price = 2800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HELMET PUMP";
		item.strength = 2;
		item.price = 2900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HERO BENCH III";
		item.size = 2;
		item.price = 3500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "HYPER MOUTHGUARD";
		item.strength = 2;
		item.price = 3200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		// A second SIZE SLED II inside this block, priced 3400 against 2000 for the earlier one.
		// The two are separate items with separate flags.
		item = new EquipmentItem();
		item.name = "SIZE SLED II";
		item.size = 2;
		item.price = 3400;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "GIRDLE INSERTS";
		item.strength = 2;
		item.price = 3450;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BIGGER FOOT";
		item.size = 2;
		item.price = 3400;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ELITE HELMET";
		item.strength = 2;
		item.price = 3200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "EGO BOOST III";
		item.size = 2;
		item.price = 2900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "IMPACT HANDLER";
		item.strength = 2;
		item.price = 3600;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "SIZE SLED III";
		item.size = 2;
		item.price = 3700;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "HERO FACEGUARD";
		item.strength = 2;
		item.price = 3800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "BIGGER FOOT II";
		item.size = 2;
		item.price = 4200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ELITE GLOVES";
		item.strength = 2;
		item.price = 4500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "PRO WEIGHTS";
		item.strength = 2;
		item.price = 5500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "INSTANT COMPRESSOR";
		item.strength = 2;
		item.price = 7000;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ULTRA FOOD";
		item.strength = 2;
		item.price = 8500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CHIN STRAP X";
		item.strength = 2;
		item.price = 12000;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// This entry adds to strength, not size, despite sitting in a size-named series. Only the
		// field that is set is summed.
		item = new EquipmentItem();
		item.name = "BIGGER FOOT III";
		item.strength = 2;
		item.price = 15000;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// Prices in this block jump from the thousands into the tens of thousands. BuyItem charges
		// whatever price its caller passes, so these values only take effect when the caller takes
		// its price from the entry.
		item = new EquipmentItem();
		item.name = "ARMOR SLEEVES";
		item.strength = 2;
		item.price = 69600;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "MONSTER SKIN III";
		item.size = 2;
		item.price = 79700;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CARBON SUPPLY";
		item.strength = 2;
		item.price = 79800;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "PRO VITAMIN III";
		item.size = 2;
		item.price = 79900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CRAZY BAR";
		item.strength = 2;
		item.price = 89200;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "ARMOR SLEEVES II";
		item.strength = 2;
		item.price = 89900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// Like the entry above it, this one adds strength rather than size. The bonus follows the
		// field that is set, not the name.
		item = new EquipmentItem();
		item.name = "PRO VITAMIN IV";
		item.strength = 2;
		item.price = 89900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "ARMOR SLEEVES III";
		item.strength = 2;
		item.price = 89500;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "CRAZY BAR II";
		item.strength = 2;
		item.price = 99900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		item = new EquipmentItem();
		item.name = "POWER ARMOR";
		item.strength = 2;
		item.price = 99900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);

		item = new EquipmentItem();
		item.name = "CRAZY BAR III";
		item.strength = 2;
		item.price = 99900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// Last entry. An entry appended after it gets the next id, and it can only show as owned
		// or be bought if the stored mask has a character at that position.
		item = new EquipmentItem();
		item.name = "POWER ARMOR II";
		item.strength = 2;
		item.price = 99900;
		item.playerType = 1;
		item.id = equipmentItems.length;
		equipmentItems.push(item);
		
		// The array's order is the id order and the mask order. GetOwnedEquipmentItems,
		// GetNotOwnedEquipmentItems and GetEquipmentBonusForType all rely on that alignment.
		return equipmentItems;
	}
}
