// Stands in for the app store's billing service behind Soomla: a market purchase answers unpaid unless told otherwise.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public enum BillingAnswer {
		Cancelled,
		Paid,
		Error,
		NotSupported
	}

	public static class Billing {
		/// <summary>How the next market purchase answers; a test sets it (e.g. Paid), and it goes back to Cancelled after that purchase.</summary>
		public static BillingAnswer NextAnswer = BillingAnswer.Cancelled;

		internal static void Buy(PurchasableVirtualItem pvi) {
			BillingAnswer answer = NextAnswer;
			NextAnswer = BillingAnswer.Cancelled;
			Debug.Log("Billing: " + ((PurchaseWithMarket) pvi.PurchaseType).MarketItem.ProductId + " answers " + answer);
			if (answer == BillingAnswer.NotSupported) {
				StoreEvents.OnBillingNotSupported();
				return;
			}
			StoreEvents.OnMarketPurchaseStarted(pvi);
			if (answer == BillingAnswer.Paid) {
				StoreEvents.OnMarketPurchase(pvi, string.Empty, new Dictionary<string, string>());
				StoreInventory.Give(pvi, 1);
				StoreEvents.OnItemPurchased(pvi, string.Empty);
			} else if (answer == BillingAnswer.Error) {
				StoreEvents.OnUnexpectedStoreError(0);
			} else {
				StoreEvents.OnMarketPurchaseCancelled(pvi);
			}
		}
	}
}
