/*
 * Shows one inventory item as a button with a lock overlay. The overlay starts from
 * InventoryManager's locked list and then follows Soomla store balance changes for the item's
 * product. A click raises InventoryEvents.ClickItem and logs analytics, except for upgrades during
 * a game, which show an error.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Soomla;
using GameAnalyticsSDK;

public class EquipItemButton : MonoBehaviour, IPointerClickHandler {
    [SerializeField] private Image itemImage;
    [SerializeField] private GameObject locked;
    private PlayerItem item;

    //* Event Listener
    void OnEnable() {
        Soomla.Store.StoreEvents.OnGoodBalanceChanged += onMarketPurchase;
    }

    void OnDisable() {
        Soomla.Store.StoreEvents.OnGoodBalanceChanged -= onMarketPurchase;
    }

    public void SetItem(PlayerItem theItem) {
        item = theItem;
		itemImage.sprite = item.sprite;

		if(InventoryManager.instance.LockedItems.Contains(item)) {
			locked.SetActive(true);
		} else {
			locked.SetActive(false);
		}
    }
    
    void onMarketPurchase(Soomla.Store.VirtualGood good, int balance, int amountAdded) {
        if(item.productID == good.ID) {
            // A balance of zero shows the lock; any positive balance hides it.
            locked.SetActive(balance == 0);
        }
    }

    //* Clicking Item
    public void OnPointerClick(PointerEventData eventData) {
        if(item.type == ItemType.Upgrade && GameManager.InGame) {
            GameEvents.ShowError("Can't equip an upgrade during game");
        } else {
            InventoryEvents.ClickItem(item);

            //* Analytics event 
            GameAnalytics.NewDesignEvent("Equip:ClickItem:" + item.itemName);
            // Whether the item is locked is read from the overlay's state.
            GameAnalytics.NewDesignEvent(locked.activeSelf ? "Equip:ClickLocked" : "Equip:ClickItem");
        }
    }
}
