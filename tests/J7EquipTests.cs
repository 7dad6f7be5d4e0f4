/*
 * Tests equipping items from the modal opened by Jump and from the EquipManager weapon grid, with
 * items granted through Own or bought with greenbacks. The modal's cells are reached by index
 * through Cell.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static J3RunTests;
using static J4ItemTests;

/// <summary>J7: the equip modal (choose per type, buy, no upgrades in a run) and the weapon grid screen.</summary>
public class J7EquipTests : GameTest {
	/// <summary>The modal's cell of an item, in the order of Items/: Cake, Coffee, Doctor's Note, Double Ammo,
	/// Power Cord, Rubber Band.</summary>
	static string Cell(int i) { return "Canvas/equipItemModal/itemGrid/itemPrefab(Clone)" + (i > 0 ? "#" + i : ""); }
	/// <summary>
	/// Reads Button.interactable from the object at the path, so the path must hold a Button.
	/// </summary>
	static bool Interactable(string path) { return EngineHost.Find("Canvas/" + path).GetComponent<Button>().interactable; }
	/// <summary>
	/// Gives the name of the item InventoryManager holds for the type, and throws when nothing is
	/// equipped for it.
	/// </summary>
	static string Equipped(ItemType type) { return InventoryManager.instance.GetEquippedItem(type).itemName; }

	[Fact]
	public void ChosenItemsOfEachTypeAreSavedAndShownInTheirSlots() {
		Returning();
		Own("unlock_rubberband_id", "unlock_cord_id", "unlock_cake_id", "double_ammo_id", "doctors_note_id");
		Run("press Jump");
		// Before any choice is made, the owned Double Ammo is the equipped upgrade.
		Assert.Equal("10", Text("equipItemModal/shootSlot/name"));
		Assert.Equal("Double Ammo", Equipped(ItemType.Upgrade));
		// By the cell order, cells 4, 0 and 2 are Power Cord, Cake and Doctor's Note, one per
		// type. The modal names the last one chosen.
		Run("click " + Cell(4));
		Run("click " + Cell(0));
		Run("click " + Cell(2));
		Assert.Equal("Doctor's Note", Text("equipItemModal/pickupName"));
		Assert.Equal("5", Text("equipItemModal/shootSlot/name"));
		Assert.Equal("5", Text("equipItemModal/dropSlot/name"));
		Run("click Canvas/equipItemModal/equipButton");
		Assert.True(Shown("startPanel") && !Shown("equipItemModal"));
		Assert.Equal("Power Cord", Equipped(ItemType.Shoot));
		Assert.Equal("Cake", Equipped(ItemType.Drop));
		Assert.Equal("Doctor's Note", Equipped(ItemType.Upgrade));
		// The choice is also kept in StatsManager, which returns item names as strings.
		Assert.Equal("Power Cord", StatsManager.instance.GetEquippedItem(ItemType.Shoot));
		Assert.Equal("Doctor's Note", StatsManager.instance.GetEquippedItem(ItemType.Upgrade));
	}

	[Fact]
	public void ALockedItemWithAProductGetsTheBuyButton() {
		Returning();
		Run("press Jump");
		// Cell 0 is Cake, which is not owned, so it carries a locked child and its equip button is
		// disabled.
		Assert.NotNull(EngineHost.Find(Cell(0) + "/locked"));
		Run("click " + Cell(0));
		Assert.Equal("Buy Cake", Text("equipItemModal/buyButton/buyText"));
		Assert.False(Interactable("equipItemModal/equipButton"));
		// After 300 greenbacks are given, buying sets the unlock_cake_id balance to 1 and removes
		// the lock marker.
		StoreInventory.GiveItem("currency_greenbacks", 300);
		Run("click Canvas/equipItemModal/buyButton");
		Assert.Equal(1, StoreInventory.GetItemBalance("unlock_cake_id"));
		Assert.Null(EngineHost.Find(Cell(0) + "/locked"));
		Run("click " + Cell(0));
		Assert.True(Interactable("equipItemModal/equipButton"));
	}

	[Fact]
	public void AnUpgradeCannotBeEquippedDuringARun() {
		Returning();
		Own("double_ammo_id");
		StartRun();
		Run("press Jump");
		Assert.True(GameManager.Pause && Shown("equipItemModal"));
		// Cell 3 is Double Ammo, an upgrade, so during a run it shows an error and is not
		// selected.
		Run("click " + Cell(3));
		Assert.Equal("Can't equip an upgrade during game", Text("errorPanel/errorPrefab(Clone)"));
		Assert.False(Shown("equipItemModal/selectedItem"));
		Run("click Canvas/equipItemModal/cancelButton");
		Assert.True(!GameManager.Pause && Shown("hudPanel"));
	}

	[Fact]
	public void TheWeaponGridEquipsShowsItInItsSlotAndRefusesALockedOne() {
		Returning();
		Own("unlock_rubberband_id");
		string grid = "Canvas/EquipManager/WeaponGrid/weaponPrefab(Clone)";
		// The #5 row equips Rubber Band into the shoot slot. The first row is Cake, which is not
		// owned, so it shows an error and the drop slot stays empty.
		Run("click " + grid + "#5");
		Assert.Equal("Rubber Band", Text("EquipManager/shootSlot/itemName"));
		Assert.Equal("Rubber Band", Equipped(ItemType.Shoot));
		Run("click " + grid);
		Assert.Equal("Cake is not available!", Text("EquipManager/errorParent/errorMessagePrefab(Clone)"));
		Assert.Null(InventoryManager.instance.GetEquippedItem(ItemType.Drop));
		Assert.True(string.IsNullOrEmpty(Text("EquipManager/dropSlot/itemName")));
	}
}
