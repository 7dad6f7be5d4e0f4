// Stands in for Soomla.Store's virtual items: currencies, goods, lifetime goods, currency packs, categories.
namespace Soomla.Store {
	public abstract class VirtualItem : SoomlaEntity {
		protected VirtualItem(string name, string description, string itemId) : base(name, description, itemId) {
		}

		public string ItemId {
			get { return ID; }
		}

		public int GetBalance() {
			return StoreInventory.GetItemBalance(ID);
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) {
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) {
			PurchaseType = purchaseType;
		}

		public bool CanAfford() {
			return StoreInventory.CanAfford(ID);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
		}
	}

	/// <summary>A good bought once and owned for good: its balance is 0 or 1.</summary>
	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
		}
	}

	/// <summary>Owning a pack means its amount of the named currency.</summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualCategory {
	}
}
