/*
 * Shows the item equipped in one ItemType slot and reacts to clicks from the inventory buttons. On
 * enable it reads the equipped item from InventoryManager when that exists. A click on an unlocked
 * item of this slot's type equips it here and shows the arrow; any other click hides the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipItemSlot : MonoBehaviour {
	[SerializeField] private ItemType type;
    [SerializeField] private GameObject arrow;
    [SerializeField] private Image icon;
    [SerializeField] private Text name;
    private PlayerItem equipped;
	private bool blinking;

	void OnEnable() {
        InventoryEvents.OnClickItem += clickItem;

        if(InventoryManager.instance != null) {
			equipped = InventoryManager.instance.GetEquippedItem(type);

			if(equipped != null) {
				SetEquippedItem(equipped);
			} else {
				icon.gameObject.SetActive(false);
				name.text = string.Empty;
			}   
		}
        arrow.SetActive(false);
    }

    void OnDisable() {
        InventoryEvents.OnClickItem -= clickItem;
    }

    void clickItem(PlayerItem item) {
		//* Match Item type to slot
		if(!InventoryManager.instance.LockedItems.Contains(item)) {
			if(item.type == type) {
				equipped = item;
				updateEquippedItem(item);
				startBlink();
			} else {
				stopBlink();
			}
		} else {
			stopBlink();
		}
    }

    public void SetEquippedItem(PlayerItem item) {
		if(item != null) {
			equipped = item;
			updateEquippedItem(item);
			startBlink();
		}
    }

	void updateEquippedItem(PlayerItem item) {
		icon.gameObject.SetActive(true);
		icon.sprite = item.sprite;
		int ammo = InventoryManager.instance.GetItemAmmo(item);
		// Items with ammo show the count, so an ammo of 3 shows "3"; zero or less shows the item
		// name.
		if(ammo > 0) {
			name.text = ammo.ToString();
		} else {
			name.text = item.itemName;
		}
	}

	void startBlink() {
		// Skipped when no arrow is assigned.
		if(arrow) {
			arrow.SetActive(true);
			blinking = true;
		}
	}

	void stopBlink() {
		if(arrow) {
			blinking = false;
			arrow.SetActive(false);
		}
	}
}
