// Stand-in for Unibill's product and state types (PurchasableItem, UnibillState), filled from Resources/unibillInventory.json.
/// <summary>One product of the inventory, with its price in the store's currency.</summary>
public class PurchasableItem {
	public PurchasableItem(string id, decimal priceInLocalCurrency, string isoCurrencySymbol, string localizedPriceString, bool consumable) {
		Id = id;
		this.priceInLocalCurrency = priceInLocalCurrency;
		this.isoCurrencySymbol = isoCurrencySymbol;
		this.localizedPriceString = localizedPriceString;
		Consumable = consumable;
	}

	public string Id { get; private set; }

	/// <summary>The price as the store shows it, e.g. "$0.99".</summary>
	public string localizedPriceString { get; private set; }

	/// <summary>e.g. "USD".</summary>
	public string isoCurrencySymbol { get; private set; }

	public decimal priceInLocalCurrency { get; private set; }

	/// <summary>Consumables (cash, championship redo) can be bought again and are never restored.</summary>
	public bool Consumable { get; private set; }

	public override string ToString() {
		return Id;
	}
}

public enum UnibillState {
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}
