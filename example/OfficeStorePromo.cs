using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>UIManager's store promo: the currency packs to buy and the buy button for the promoted item.</summary>
		static partial void OfficeStorePromo(GameObject canvas) {
			GameObject promo = Panel(canvas.GetComponent<UIManager>(), "storePromoModal", canvas, typeof(StorePromoModal));
			var modal = promo.GetComponent<StorePromoModal>();
			Set(modal, "currencyPrefab", EngineHost.Prefab("BuyCurrencyButton", typeof(BuyCurrencyButton)));
			Set(modal, "buyButton", UI("buyButton", promo.transform, typeof(Button), typeof(BuyButton)));
		}
	}
}
