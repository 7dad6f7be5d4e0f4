// Stands in for Soomla.Store's StoreInfo and IStoreAssets: the catalogue read at initialization.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException(string itemId) : base("Virtual item not found: " + itemId) {
		}
	}

	public static class StoreInfo {
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		private static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		/// <summary>
		/// Never reads the version or categories, unlike Soomla, which also keeps the categories.
		/// </summary>
		internal static void SetStoreAssets(IStoreAssets assets) {
			Goods = new List<VirtualGood>(assets.GetGoods());
			CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks());
			items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies()) {
				items[item.ItemId] = item;
			}
			foreach (VirtualItem item in Goods) {
				items[item.ItemId] = item;
			}
			foreach (VirtualItem item in CurrencyPacks) {
				items[item.ItemId] = item;
			}
		}

		public static VirtualItem GetItemByItemId(string itemId) {
			VirtualItem item;
			if (itemId == null || !items.TryGetValue(itemId, out item)) {
				throw new VirtualItemNotFoundException(itemId);
			}
			return item;
		}
	}
}
