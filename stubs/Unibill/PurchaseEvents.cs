// Stand-in for Unibill's purchase result types (Unibill.PurchaseEvent, PurchaseFailedEvent, PurchaseFailureReason).
namespace Unibill {
	public enum PurchaseFailureReason {
		UNKNOWN,
		BILLING_UNAVAILABLE,
		ITEM_UNAVAILABLE
	}

	public class PurchaseEvent {
		public PurchaseEvent(PurchasableItem purchasedItem, bool isNewPurchase, string receipt) {
			PurchasedItem = purchasedItem;
			IsNewPurchase = isNewPurchase;
			Receipt = receipt;
		}

		public PurchasableItem PurchasedItem { get; private set; }

		/// <summary>False when the purchase is reported again by restoreTransactions.</summary>
		public bool IsNewPurchase { get; private set; }

		/// <summary>JSON: {"json":{...order...},"signature":""}.</summary>
		public string Receipt { get; private set; }

		public override string ToString() {
			return "PurchaseEvent " + PurchasedItem + (IsNewPurchase ? " new" : " restored");
		}
	}

	public class PurchaseFailedEvent {
		public PurchaseFailedEvent(PurchasableItem purchasedItem, PurchaseFailureReason reason, string message) {
			PurchasedItem = purchasedItem;
			Reason = reason;
			Message = message;
		}

		public PurchasableItem PurchasedItem { get; private set; }

		public PurchaseFailureReason Reason { get; private set; }

		public string Message { get; private set; }

		public override string ToString() {
			return "PurchaseFailedEvent " + PurchasedItem + " " + Reason + ": " + Message;
		}
	}
}
