// Stands in for Soomla.Store's StoreInventory: balances kept in PlayerPrefs, purchases with their events.
using System;
using UnityEngine;

namespace Soomla.Store {
	public static class StoreInventory {
		public static int GetItemBalance(string itemId) {
			return balance(StoreInfo.GetItemByItemId(itemId));
		}

		public static void GiveItem(string itemId, int amount) {
			Give(StoreInfo.GetItemByItemId(itemId), amount);
		}

		public static void TakeItem(string itemId, int amount) {
			Give(StoreInfo.GetItemByItemId(itemId), -amount);
		}

		/// <summary>A market item is always affordable; a virtual price needs that balance.</summary>
		public static bool CanAfford(string itemId) {
			PurchasableVirtualItem pvi = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (pvi == null) {
				return false;
			}
			PurchaseWithVirtualItem price = pvi.PurchaseType as PurchaseWithVirtualItem;
			return price == null || GetItemBalance(price.TargetItemId) >= price.Amount;
		}

		/// <summary>Market items go to billing; virtual ones take their price and give the item.</summary>
		public static void BuyItem(string itemId) {
			PurchasableVirtualItem pvi = (PurchasableVirtualItem) StoreInfo.GetItemByItemId(itemId);
			PurchaseWithVirtualItem price = pvi.PurchaseType as PurchaseWithVirtualItem;
			if (price == null) {
				Billing.Buy(pvi);
				return;
			}
			if (pvi is LifetimeVG && balance(pvi) > 0) {
				Debug.Log("Soomla: " + itemId + " is already owned");
				return;
			}
			if (!CanAfford(itemId)) {
				throw new InvalidOperationException("Soomla: insufficient funds for " + itemId);
			}
			Give(StoreInfo.GetItemByItemId(price.TargetItemId), -price.Amount);
			Give(pvi, 1);
			StoreEvents.OnItemPurchased(pvi, string.Empty);
		}

		/// <summary>Changes a balance (a pack changes its currency) and raises the balance event.</summary>
		internal static void Give(VirtualItem item, int amount) {
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null) {
				Give(StoreInfo.GetItemByItemId(pack.CurrencyItemId), pack.CurrencyAmount * amount);
				return;
			}
			int old = balance(item);
			int now = Math.Max(0, old + amount);
			if (item is LifetimeVG) {
				now = Math.Min(now, 1);
			}
			PlayerPrefs.SetInt(key(item), now);
			if (item is VirtualCurrency) {
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency) item, now, now - old);
			} else {
				StoreEvents.OnGoodBalanceChanged((VirtualGood) item, now, now - old);
			}
		}

		private static int balance(VirtualItem item) {
			return PlayerPrefs.GetInt(key(item));
		}

		private static string key(VirtualItem item) {
			return "soomla.balance." + item.ItemId;
		}
	}
}
