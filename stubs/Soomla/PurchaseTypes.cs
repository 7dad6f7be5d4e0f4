// Stands in for Soomla.Store's purchase types (virtual currency or market money) and MarketItem.
namespace Soomla.Store {
	public abstract class PurchaseType {
		public abstract string GetPrice();
	}

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount) {
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override string GetPrice() {
			return Amount.ToString();
		}
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price) {
			MarketItem = new MarketItem(productId, price);
		}

		public override string GetPrice() {
			return MarketItem.Price.ToString();
		}
	}

	/// <summary>A product in the app store. The market fields stay empty: no store fills them here.</summary>
	public class MarketItem {
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency = string.Empty;
		public string MarketTitle = string.Empty;
		public string MarketDescription = string.Empty;
		public string MarketCurrencyCode = string.Empty;

		public MarketItem(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}
}
