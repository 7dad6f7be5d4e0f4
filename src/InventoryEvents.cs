/*
 * Static hub for inventory events: item clicks, equips, package pickups, item additions,
 * purchases, ammo changes and the end of loading. Each raiser calls the matching On… event only
 * when a handler is attached.
 */
using UnityEngine;

public static class InventoryEvents {

    public static event ClickItemAction OnClickItem;
    public delegate void ClickItemAction(PlayerItem item);

    public static event EquipItemAction OnEquipItem;
    /// <summary>
    /// EquipManager raises this for every equip, before it updates the slot and saves stats.
    /// </summary>
    public delegate void EquipItemAction(PlayerItem item);

    public static event PickupPackageAction OnPickupPackage;
    public delegate void PickupPackageAction(ItemPackage package);

    public static event AddItemAction OnAddItem;
    public delegate void AddItemAction(PlayerItem item);

    public static event BuyItemAction OnBuyItem;
    public delegate void BuyItemAction(PlayerItem item);

    public static event AmmoChangeAction OnAmmoChange;
    /// <summary>
    /// Carries the item together with its new ammo count, so listeners get both in one call.
    /// </summary>
    public delegate void AmmoChangeAction(PlayerItem item, int ammoCount);

    public static event InventoryLoadedAction OnInventoryLoaded;
    /// <summary>
    /// Carries no payload; it only signals that loading has finished.
    /// </summary>
    public delegate void InventoryLoadedAction();

    public static void ClickItem(PlayerItem item)
    {
        if (OnClickItem != null)
        {
            OnClickItem(item);
        }
    }

    public static void EquipItem(PlayerItem item)
    {
        if (OnEquipItem != null)
        {
            OnEquipItem(item);
        }
    }

    public static void PickupPackage(ItemPackage package)
    {
        if (OnPickupPackage != null)
        {
            OnPickupPackage(package);
        }
    }

    public static void AddItem(PlayerItem item)
    {
        if(OnAddItem != null) {
            OnAddItem(item);
        }
    }

    public static void BuyItem(PlayerItem item)
    {
        if (OnBuyItem != null)
        {
            OnBuyItem(item);
        }
    }

    public static void AmmoChange(PlayerItem item, int ammoCount)
    {
        if(OnAmmoChange != null) {
            OnAmmoChange(item, ammoCount);
        }
    }

    public static void InventoryLoaded()
    {
        if(OnInventoryLoaded != null) {
            OnInventoryLoaded();
        }
    }
}
