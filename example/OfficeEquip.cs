using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>The HUD's item buttons (shoot on Fire1, drop on Fire2), UIManager's equip modal (the item grid, a
		/// slot per type and the buy button) and the weapon grid screen with EquipManager's two slots.</summary>
		static partial void OfficeEquip(GameObject canvas) {
			Transform hud = canvas.transform.Find("hudPanel");
			foreach (var (name, type, key) in new[] { ("shootButton", ItemType.Shoot, "Fire1"), ("dropButton", ItemType.Drop, "Fire2") }) {
				var button = UI(name, hud, typeof(ItemButton)).GetComponent<ItemButton>();
				// The button's image holds its icon and ammo count, so all hide until an item of the type shows.
				GameObject image = UI("button", button.transform, typeof(Image));
				Set(button, "button", image.GetComponent<Image>());
				Set(button, "icon", UI("icon", image.transform, typeof(Image)).GetComponent<Image>());
				Set(button, "ammoCount", UI("ammoCount", image.transform, typeof(Text)).GetComponent<Text>());
				Set(button, "type", type);
				Set(button, "editorButton", key);
			}

			GameObject modal = Panel(canvas.GetComponent<UIManager>(), "equipItemModal", canvas, typeof(EquipItemModal));
			var equip = modal.GetComponent<EquipItemModal>();
			Set(equip, "itemPrefab", EngineHost.Prefab("itemPrefab", typeof(Image), typeof(EquipItemButton)));
			foreach (var (name, type) in new[] { ("shootSlot", ItemType.Shoot), ("dropSlot", ItemType.Drop), ("upgradeSlot", ItemType.Upgrade) }) {
				GameObject slot = UI(name, modal.transform, typeof(EquipItemSlot));
				Set(slot.GetComponent<EquipItemSlot>(), "type", type);
				if (type != ItemType.Upgrade) Set(equip, name, slot);
			}
			UI("buyButton", modal.transform, typeof(Image), typeof(Button), typeof(BuyButton));

			var manager = UI("EquipManager", canvas.transform, typeof(EquipManager)).GetComponent<EquipManager>();
			Set(manager, "errorMessagePrefab", EngineHost.Prefab("errorMessagePrefab", typeof(Text), typeof(ErrorMessage)));
			Set(manager, "shootSlot", UI("shootSlot", manager.transform, typeof(WeaponSlot)));
			Set(manager, "dropSlot", UI("dropSlot", manager.transform, typeof(WeaponSlot)));
			var grid = UI("WeaponGrid", manager.transform, typeof(WeaponGrid)).GetComponent<WeaponGrid>();
			Set(grid, "weaponPrefab", EngineHost.Prefab("weaponPrefab", typeof(Image), typeof(WeaponAvailable)));
		}
	}
}
