// Stands in for Soomla.Store's SoomlaStore: reads the catalogue and restores purchases (there are none here).
using UnityEngine;

namespace Soomla.Store {
	public static class SoomlaStore {
		public static bool Initialized { get; private set; }

		/// <summary>The host's reset starts the app afresh: the store uninitialized, no listeners, billing unpaid.</summary>
		static SoomlaStore() {
			EngineHost.OnReset += () => {
				Initialized = false;
				StoreEvents.Reset();
				Billing.NextAnswer = BillingAnswer.Cancelled;
			};
		}

		public static void Initialize(IStoreAssets storeAssets) {
			StoreInfo.SetStoreAssets(storeAssets);
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>Restores the market purchases: the billing stand-in keeps none, so nothing comes back.</summary>
		public static void RefreshInventory() {
			StoreEvents.OnRestoreTransactionsStarted();
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}
}
