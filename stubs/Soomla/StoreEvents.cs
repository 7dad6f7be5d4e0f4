// Stands in for Soomla.Store's StoreEvents: the store's notifications, raised by this stand-in.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate {};
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate {};
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate {};
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate {};
		public static Action OnRestoreTransactionsStarted = delegate {};
		public static Action<bool> OnRestoreTransactionsFinished = delegate {};
		public static Action<int> OnUnexpectedStoreError = delegate {};
		public static Action OnBillingNotSupported = delegate {};

		/// <summary>
		/// No such method in Soomla: it puts an empty handler back on every event, dropping all
		/// subscribers, for the host's reset.
		/// </summary>
		internal static void Reset() {
			OnSoomlaStoreInitialized = delegate {};
			OnCurrencyBalanceChanged = delegate {};
			OnGoodBalanceChanged = delegate {};
			OnItemPurchased = delegate {};
			OnMarketPurchaseStarted = delegate {};
			OnMarketPurchase = delegate {};
			OnMarketPurchaseCancelled = delegate {};
			OnMarketRefund = delegate {};
			OnRestoreTransactionsStarted = delegate {};
			OnRestoreTransactionsFinished = delegate {};
			OnUnexpectedStoreError = delegate {};
			OnBillingNotSupported = delegate {};
		}
	}
}
