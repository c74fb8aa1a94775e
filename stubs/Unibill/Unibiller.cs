// Stand-in for the Unibill billing SDK (Unibiller): reads the inventory from Resources/unibillInventory.json and
// answers unpaid -- every purchase fails unless a test has set Unibiller.paysForTest itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using Unibill;

public static class Unibiller {
	/// <summary>The Resources name of the inventory file.</summary>
	public const string InventoryResource = "unibillInventory.json";

	/// <summary>
	/// False: a purchase fails with "Billing unavailable". Only a test's own code sets this to true;
	/// then a purchase is recorded and reported complete. Nothing in the program sets it.
	/// </summary>
	public static bool paysForTest = false;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning disable CS0414 // the stand-in never defers a purchase
	public static event Action<PurchasableItem> onPurchaseDeferred;
#pragma warning restore CS0414

	private static PurchasableItem[] items = new PurchasableItem[0];
	private static bool inventoryRead;
	// Paid purchases: how many per item id, and the ids in the order first paid (for restores).
	private static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
	private static readonly List<string> paidIds = new List<string>();
	private static int orderNumber;

	/// <summary>The inventory in file order (the game addresses items by index).</summary>
	public static PurchasableItem[] AllPurchasableItems {
		get { return items; }
	}

	/// <summary>
	/// Reads the inventory; as the SDK reports ready once it has loaded, onBillerReady follows on the next frame,
	/// after the caller's Start: SUCCESS, or CRITICAL_ERROR when the inventory cannot be read.
	/// </summary>
	public static void Initialise() {
		inventoryRead = false;
		bool ok = ReadInventory();
		Log("initialised, " + items.Length + " items");
		UnityEngine.GameObject ready = new UnityEngine.GameObject("Unibiller");
		UnityEngine.Object.DontDestroyOnLoad(ready);
		ready.AddComponent<BillerReady>().state = ok ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR;
	}

	// Raises onBillerReady when it starts, then goes.
	private class BillerReady : UnityEngine.MonoBehaviour {
		public UnibillState state;

		private void Start() {
			Raise(onBillerReady, state);
			Destroy(gameObject);
		}
	}

	public static void initiatePurchase(PurchasableItem purchasable, string developerPayload) {
		if (purchasable == null) {
			Log("purchase of nothing ignored");
			return;
		}
		if (!paysForTest) {
			Log("purchase of " + purchasable.Id + " failed: Billing unavailable");
			Raise(onPurchaseFailed, new PurchaseFailedEvent(purchasable, PurchaseFailureReason.BILLING_UNAVAILABLE, "Billing unavailable"));
			return;
		}
		purchaseCounts.TryGetValue(purchasable.Id, out int count);
		purchaseCounts[purchasable.Id] = count + 1;
		if (!paidIds.Contains(purchasable.Id)) {
			paidIds.Add(purchasable.Id);
		}
		Log("purchase of " + purchasable.Id + " paid");
		Raise(onPurchaseCompleteEvent, new PurchaseEvent(purchasable, true, Receipt(purchasable, developerPayload)));
	}

	/// <summary>How many times the item was paid for since the records were last cleared.</summary>
	public static int GetPurchaseCount(PurchasableItem item) {
		if (item == null) {
			return 0;
		}
		return purchaseCounts.TryGetValue(item.Id, out int count) ? count : 0;
	}

	/// <summary>
	/// Reports every paid non-consumable item again (IsNewPurchase false), then onTransactionsRestored(true).
	/// </summary>
	public static void restoreTransactions() {
		EnsureInventory();
		List<PurchasableItem> restored = new List<PurchasableItem>();
		foreach (string id in paidIds) {
			PurchasableItem item = Find(id);
			if (item != null && !item.Consumable) {
				restored.Add(item);
			}
		}
		Log("restoring " + restored.Count + " purchases");
		foreach (PurchasableItem item in restored) {
			Raise(onPurchaseCompleteEvent, new PurchaseEvent(item, false, Receipt(item, string.Empty)));
		}
		Raise(onTransactionsRestored, true);
	}

	/// <summary>Forgets every paid purchase.</summary>
	public static void clearTransactions() {
		purchaseCounts.Clear();
		paidIds.Clear();
		Log("transactions cleared");
	}

	/// <summary>For tests: no records, paysForTest false, no listeners, inventory not read.</summary>
	public static void ResetForTests() {
		purchaseCounts.Clear();
		paidIds.Clear();
		paysForTest = false;
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseFailed = null;
		onPurchaseCompleteEvent = null;
		onPurchaseDeferred = null;
		items = new PurchasableItem[0];
		inventoryRead = false;
		orderNumber = 0;
	}

	private static void EnsureInventory() {
		if (!inventoryRead) {
			ReadInventory();
		}
	}

	// The file: {"items":[{"id":"...","price":"0.99","currency":"USD","consumable":true}, ...]}.
	private static bool ReadInventory() {
		inventoryRead = true;
		items = new PurchasableItem[0];
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(InventoryResource) as UnityEngine.TextAsset;
		if (asset == null || string.IsNullOrEmpty(asset.text)) {
			Log("no inventory (Resources/" + InventoryResource + ")");
			return false;
		}
		try {
			List<PurchasableItem> list = new List<PurchasableItem>();
			using (JsonDocument document = JsonDocument.Parse(asset.text)) {
				foreach (JsonElement entry in document.RootElement.GetProperty("items").EnumerateArray()) {
					string id = entry.GetProperty("id").GetString();
					JsonElement priceElement = entry.GetProperty("price");
					decimal price = priceElement.ValueKind == JsonValueKind.String
						? decimal.Parse(priceElement.GetString(), NumberStyles.Number, CultureInfo.InvariantCulture)
						: priceElement.GetDecimal();
					string currency = entry.TryGetProperty("currency", out JsonElement c) ? c.GetString() : "USD";
					bool consumable = entry.TryGetProperty("consumable", out JsonElement k) && k.ValueKind == JsonValueKind.True;
					list.Add(new PurchasableItem(id, price, currency, PriceText(price, currency), consumable));
				}
			}
			items = list.ToArray();
			return true;
		} catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is FormatException) {
			Log("unreadable inventory: " + e.Message);
			return false;
		}
	}

	private static string PriceText(decimal price, string currency) {
		string amount = price.ToString("0.00", CultureInfo.InvariantCulture);
		return currency == "USD" ? "$" + amount : amount + " " + currency;
	}

	private static PurchasableItem Find(string id) {
		foreach (PurchasableItem item in items) {
			if (item.Id == id) {
				return item;
			}
		}
		return null;
	}

	// A Google Play style receipt: the order under "json" and an empty "signature".
	private static string Receipt(PurchasableItem item, string developerPayload) {
		orderNumber++;
		Dictionary<string, object> order = new Dictionary<string, object>();
		order["orderId"] = "stand-in." + orderNumber;
		order["productId"] = item.Id;
		order["purchaseState"] = 0;
		order["developerPayload"] = developerPayload ?? string.Empty;
		Dictionary<string, object> receipt = new Dictionary<string, object>();
		receipt["json"] = order;
		receipt["signature"] = string.Empty;
		return MiniJSON.Json.Serialize(receipt);
	}

	private static void Raise<T>(Action<T> handlers, T value) {
		if (handlers != null) {
			handlers(value);
		}
	}

	private static void Log(string text) {
		UnityEngine.Debug.Log("Unibill: " + text);
	}
}
