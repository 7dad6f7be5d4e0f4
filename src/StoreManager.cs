/*
 * Keeps the store set up and reports its events. Awake initialises the store if it is not already
 * initialised, and the inventory is refreshed once initialisation finishes. Handlers turn purchase
 * progress and failures into GameEvents.ShowError messages and send purchases to GameAnalytics.
 * showErrorMessage shows those messages as a modal, but only in the Store scene. The store buttons
 * use the static BuyItem and IsPurchasable methods to buy with greenbacks and to decide whether an
 * item can still be bought.
 */
using UnityEngine;
using System.Collections.Generic;

using Soomla;
using Soomla.Store;

using GameAnalyticsSDK;

public class StoreManager : MonoBehaviour {
	[SerializeField]
	private GameObject storeErrorModalPrefab;

	private void Awake() {
		if (!SoomlaStore.Initialized) {
			// Keep this line so Events are captured.
			SoomlaStore.Initialize(new Products());
		}
	}

	private void OnEnable() {
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnCurrencyBalanceChanged += currencyChanged;
		GameEvents.OnShowError += showErrorMessage;

		// Transactions
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnItemPurchased += onVirtualItemPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
	}

	private void OnDisable() {
		StoreEvents.OnCurrencyBalanceChanged -= currencyChanged;
		GameEvents.OnShowError -= showErrorMessage;

		// Transactions
		StoreEvents.OnRestoreTransactionsStarted -= onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
		StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnItemPurchased -= onVirtualItemPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError -= onUnexpectedStoreError;
		StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
	}

	private void showErrorMessage(string message) {
		// Messages raised outside the Store scene are dropped. The first Canvas found becomes the
		// modal's parent, and nothing is shown when there is no canvas or no prefab.
		if (Application.loadedLevelName == Scene.Store.ToString()) {
			Canvas canvas = (Canvas) FindObjectOfType(typeof(Canvas));
			if (canvas && storeErrorModalPrefab) {
				GameObject newMessage = Instantiate(storeErrorModalPrefab);

				newMessage.transform.SetParent(canvas.gameObject.transform, false);

				// RequireReceiver logs an error when no component on the modal has an AddMessage
				// method.
				newMessage.BroadcastMessage("AddMessage", message, SendMessageOptions.RequireReceiver);
			}
		}
	}

	// Event handling methods

	private void onSoomlaStoreInitialized() {
		SoomlaStore.RefreshInventory();
	}

	private void onRestoreTransactionsStarted() {
		if (Application.loadedLevelName == Scene.Store.ToString()) {
			GameEvents.ShowError("Restoring Purchases");
		}
	}

	private void onRestoreTransactionsFinished(bool success) {
	}

	private void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		GameEvents.ShowError("Purchasing " + pvi.Name);
	}

	private void onVirtualItemPurchase(PurchasableVirtualItem pvi, string payload) {
		// The exact-type test skips subclasses of PurchaseWithVirtualItem; the purchase's Amount
		// is logged as a greenbacks sink.
		if (pvi.PurchaseType.GetType () == typeof (PurchaseWithVirtualItem)) {
			PurchaseWithVirtualItem purchaseVirtualItem = (PurchaseWithVirtualItem) pvi.PurchaseType;
			GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "greenbacks", purchaseVirtualItem.Amount, "Items", pvi.ItemId);
		}
	}

	private void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		if (pvi.PurchaseType.GetType () == typeof (PurchaseWithMarket)) {
			PurchaseWithMarket purchaseWithMarket = (PurchaseWithMarket) pvi.PurchaseType;
			MarketItem marketItem = purchaseWithMarket.MarketItem;
			// Every market purchase is treated as a currency pack here, and this cast throws for
			// any other item type.
			VirtualCurrencyPack cp = (VirtualCurrencyPack) pvi;

			GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", cp.CurrencyAmount, "Greenbacks", cp.ItemId);

			string originalJson;
			string signature;
			bool hasOriginalJson = extra.TryGetValue ("originalJson", out originalJson);
			bool hasSignature = extra.TryGetValue ("signature", out signature);
			if (hasOriginalJson && hasSignature) {
				// Google Play receipt data is logged only when both originalJson and signature are
				// present. The price is sent in whole cents, so 2.50 goes out as 250 and any
				// fraction of a cent is cut off.
				GameAnalytics.NewBusinessEventGooglePlay (marketItem.MarketCurrencyCode, (int)(marketItem.Price * 100), "IAP", pvi.ItemId, "cart", originalJson, signature);
			}
		}
	}

	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi) {
	}

	private void onUnexpectedStoreError(int error) {
		GameEvents.ShowError("We've had some problem. Maybe you can try that again.");
	}

	private void onBillingNotSupported() {
		GameEvents.ShowError("Purchases not enabled. Please check your settings and try again.");
	}

	private void currencyChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
	}

	// Shortcut Methods

	public static void BuyItem (PurchasableVirtualItem pvi) {
		// Affordability is checked against the store inventory; when that check fails, nothing is
		// bought and the player is told through ShowError.
		if(StoreInventory.CanAfford (pvi.ItemId)){
			StoreInventory.BuyItem (pvi.ItemId);
		}else{
			GameEvents.ShowError ("Not enough Greenbacks");
		}
	}

	public static bool IsPurchasable (PurchasableVirtualItem pvi) {
		// An item can be bought when it is not equipped and is either not a lifetime good or not
		// yet owned. For example, an unequipped LifetimeVG with balance 1 gives false, while an
		// unequipped non-lifetime item always gives true.
		return (!isItemEquipped (pvi) && (!isLifetimeProduct (pvi) || pvi.GetBalance () == 0));
	}

	private static bool isLifetimeProduct (PurchasableVirtualItem pvi) {
		return pvi.GetType () == typeof (LifetimeVG);
	}

	private static bool isItemEquipped (PurchasableVirtualItem pvi) {
		if (InventoryManager.instance) {
			foreach (PlayerItem item in InventoryManager.instance.AllItems) {
				if (pvi.ItemId == item.productID) {
					if (StatsManager.instance.WeaponsCollected.Contains (item.itemName)) {
						return true;
					}
					// Only the first inventory entry with a matching product ID is checked, and
					// the search stops there whether or not that item is collected.
					break;
				}
			}
		}

		return false;
	}
}
