/*
 * Opens the store promo for the locked cake twice. With no greenbacks, the title reports the
 * shortfall and cancel closes it. After 300 greenbacks are given, the promo offers the cake, and
 * buying spends the whole balance on it.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>J10: the store promo a locked item opens in the Office.</summary>
public class J10PromoTests : GameTest {
	[Fact]
	public void ThePromoSaysWhetherTheItemIsAffordableListsThePacksOnceAndBuysIt() {
		StartGame();
		PlayerItem cake = InventoryManager.instance.GetItemByProductId("unlock_cake_id");
		EconomyEvents.StorePromoForItem(cake);
		Assert.Contains("Canvas/storePromoModal/title \"Not Enough Greenbacks\"", Run("screen"));
		Run("click Canvas/storePromoModal/cancelButton");
		Assert.DoesNotContain("storePromoModal", Run("screen"));

		StoreInventory.GiveItem("currency_greenbacks", 300);
		EconomyEvents.StorePromoForItem(cake);
		string screen = Run("screen");
		Assert.Contains("Canvas/storePromoModal/title \"Buy It Now!\"", screen);
		Assert.Contains("Canvas/storePromoModal/buyButton/buyText \"Buy Cake\"", screen);
		// The count is taken after the second opening, so pack rows left from the first opening
		// would push it above three.
		Assert.Equal(3, EngineHost.Find("Canvas/storePromoModal/currencyParent").transform.childCount);

		Run("click Canvas/storePromoModal/buyButton");
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.Equal(1, StoreInventory.GetItemBalance("unlock_cake_id"));
	}
}
