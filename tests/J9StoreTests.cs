/*
 * Tests the Store scene, which OpenStore reaches from the start panel with a set greenback
 * balance. Goods rows are found by their name text and bought by calling the row's
 * Button.OnPointerClick. Currency packs, the watch-ad row and restore sit under Currency, and
 * purchase results follow Billing.NextAnswer.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>J9: the Store scene: goods, currency packs, the watch-ad and restore rows, the store's messages, back.</summary>
public class J9StoreTests : GameTest {
	const string Currency = "Canvas/Currency/itemParent/";

	/// <summary>
	/// Reads the balance from the Soomla store inventory on each access.
	/// </summary>
	static int Greenbacks { get { return StoreInventory.GetItemBalance("currency_greenbacks"); } }

	/// <summary>A returning player with these greenbacks goes from the start panel to the Store.</summary>
	static void OpenStore(int greenbacks) {
		Returning();
		StoreInventory.GiveItem("currency_greenbacks", greenbacks);
		Run("click Canvas/startPanel/storeButton");
		Run("frames 5");
		Assert.Equal("Store", Application.loadedLevelName);
	}

	/// <summary>The goods row showing this name (the rows are copies of one prefab, so a path can't tell them apart).</summary>
	static Transform Good(string name) {
		// First throws when no row shows the name.
		return EngineHost.Find("Canvas/Items/itemParent").transform.Cast<Transform>().First(r => r.Find("name").GetComponent<Text>().text == name);
	}

	static void Buy(string name) {
		Good(name).Find("buyButton").GetComponent<Button>().OnPointerClick(new PointerEventData());
	}

	[Fact]
	public void BuyingAWeaponTakesItsPriceAndEquipsItWhenItsSlotIsEmptyThenBackReturns() {
		OpenStore(600);
		// Coffee costs 250, so 600 leaves 350; Rubber Band then takes 200, leaving 150.
		Assert.Equal("250", Good("Coffee").Find("greenbackPrice").GetComponent<Text>().text);
		Buy("Coffee");
		Assert.Equal(350, Greenbacks);
		Assert.Equal(1, StoreInventory.GetItemBalance("unlock_coffee_id"));
		Assert.Contains(InventoryManager.instance.InventoryItems, i => i.itemName == "Coffee");
		// The shoot slot was empty, so Coffee is equipped. The later Rubber Band purchase leaves
		// Coffee in place but adds Rubber Band to WeaponsCollected.
		Assert.Equal("Coffee", StatsManager.instance.GetEquippedItem(ItemType.Shoot));
		// A bought good shows its purchased marker, and its buy button turns off.
		Assert.True(Good("Coffee").Find("purchased").gameObject.activeSelf);
		Assert.False(Good("Coffee").Find("buyButton").GetComponent<Button>().interactable);

		Buy("Rubber Band");
		Assert.Equal(150, Greenbacks);
		Assert.Contains("Rubber Band", StatsManager.instance.WeaponsCollected);
		Assert.Equal("Coffee", StatsManager.instance.GetEquippedItem(ItemType.Shoot));

		Run("click Canvas/backButton");
		Run("frames 5");
		Assert.Equal("Office", Application.loadedLevelName);
	}

	[Fact]
	public void TooFewGreenbacksShowsTheMessageAndChangesNothing() {
		OpenStore(100);
		// With 100 greenbacks, Cake is refused: the error modal appears, and the balance, the
		// unlock and the collected list stay unchanged.
		Buy("Cake");
		Assert.Contains("Canvas/ErrorModal(Clone)/message \"Not enough Greenbacks\"", Run("screen"));
		Assert.Equal(100, Greenbacks);
		Assert.Equal(0, StoreInventory.GetItemBalance("unlock_cake_id"));
		Assert.DoesNotContain("Cake", StatsManager.instance.WeaponsCollected);
		Assert.True(Good("Cake").Find("buyButton").GetComponent<Button>().interactable);

		// Clicking the modal itself dismisses it within a few frames.
		Run("click Canvas/ErrorModal(Clone)");
		Run("frames 5");
		Assert.DoesNotContain("Not enough Greenbacks", Run("screen"));
	}

	[Fact]
	public void APackGoesToBillingWhichAnswersUnpaidAndItsButtonComesBack() {
		OpenStore(0);
		string pack = Currency + "StoreItem(Clone)/";
		Assert.Contains(pack + "cashPrice \"Buy 0.99\"", Run("screen"));
		// Before any answer is set here, billing cancels, as the log line shows: the balance stays
		// 0 and the button is usable again.
		Run("click " + pack + "buyButton");
		Assert.Contains("Canvas/ErrorModal(Clone)/message \"Purchasing 500 Greenbacks\"", Run("screen"));
		Assert.Contains("CUBICLE RUN: cancel purchase 500 Greenbacks", Debug.Lines);
		Assert.True(EngineHost.Find(pack + "buyButton").GetComponent<Button>().interactable);
		Assert.Equal(0, Greenbacks);

		// The Paid answer credits the pack's 500 greenbacks.
		Billing.NextAnswer = BillingAnswer.Paid;
		Run("click " + pack + "buyButton");
		Assert.Equal(500, Greenbacks);
	}

	[Fact]
	public void AWatchedAdGivesTheRewardOnceThenAdsWait() {
		OpenStore(0);
		string ad = Currency + "EarnButton(Clone)/";
		Assert.Contains(ad + "rewardAmountDisplay \"50\"", Run("screen"));
		Run("click " + ad + "button");
		Assert.Equal(50, Greenbacks);
		// A second watch within 2 s gives nothing more, and the ad button is shown off.
		Run("click " + ad + "button");
		Run("wait 2");
		Assert.Equal(50, Greenbacks);
		Assert.Contains(ad + "button [button, off]", Run("screen"));
	}

	[Fact]
	public void AStoreErrorShowsInTheModalAndRestoreStartsAndFinishes() {
		OpenStore(0);
		// The Error answer keeps the buy button usable and shows the modalBox message.
		Billing.NextAnswer = BillingAnswer.Error;
		Run("click " + Currency + "StoreItem(Clone)/buyButton");
		Assert.Contains("Canvas/modalBox/modalMessage \"We've had some problem. Maybe you can try that again.\"", Run("screen"));
		Assert.True(EngineHost.Find(Currency + "StoreItem(Clone)/buyButton").GetComponent<Button>().interactable);

		Run("click " + Currency + "RestoreItems(Clone)/restoreButton");
		string screen = Run("screen");
		// The restore message may sit in a numbered ErrorModal clone, and the error modalBox is
		// gone by then.
		Assert.Matches("Canvas/ErrorModal\\(Clone\\)(#\\d)?/message \"Restoring Purchases\"", screen);
		Assert.DoesNotContain("Canvas/modalBox", screen);
	}
}
