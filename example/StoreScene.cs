using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The Store: the goods grid, the currency grid (watch-ad row, packs, restore row), the store's
		/// modal box, StoreManager's error popup, and back.</summary>
		static partial void StoreScene() {
			GameObject storeManager = Get<GameObject[]>(Object.FindObjectOfType<Loader>(), "managers").First(m => m.GetComponent<StoreManager>() != null);
			Set(storeManager.GetComponent<StoreManager>(), "storeErrorModalPrefab", EngineHost.Prefab("ErrorModal", typeof(ErrorModal)));

			GameObject canvas = UI("Canvas", null, typeof(Canvas), typeof(StoreUI));
			GameObject modalBox = UI("modalBox", canvas.transform);
			Set(canvas.GetComponent<StoreUI>(), "modalBox", modalBox);
			Set(canvas.GetComponent<StoreUI>(), "modalMessage", UI("modalMessage", modalBox.transform, typeof(Text)).GetComponent<Text>());

			GameObject row = EngineHost.Prefab("StoreItem", typeof(StoreItem));
			GameObject watchAd = EngineHost.Prefab("EarnButton", typeof(EarnButton));
			UI("Text", UI("button", watchAd.transform, typeof(Button)).transform, typeof(Text)).GetComponent<Text>().text = "Watch an ad";
			Set(UI("Items", canvas.transform, typeof(StoreItemGrid)).GetComponent<StoreItemGrid>(), "storeItemPrefab", row);
			var currency = UI("Currency", canvas.transform, typeof(StoreItemGrid)).GetComponent<StoreItemGrid>();
			Set(currency, "type", System.Enum.Parse(typeof(StoreItemGrid).GetNestedType("StoreItemType", BindingFlags.NonPublic), "Currency"));
			Set(currency, "storeItemPrefab", row);
			Set(currency, "watchAdPrefab", watchAd);
			Set(currency, "restoreItemPrefab", EngineHost.Prefab("RestoreItems", typeof(RestoreItems)));

			// The button's target is the GameManager the Loader keeps across scenes, which a scene file cannot
			// name; so the call is added as a listener that reaches it when clicked.
			UI("backButton", canvas.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => GameManager.instance.LoadLastLevel());
		}
	}
}
