/*
 * Turns game items into Soomla store items and raises store UI events for them. The ForItem
 * methods look up the store entry by the item's id (productID for a PlayerItem, ID for a
 * CharacterItem) and raise the matching event only when the lookup succeeds. The raisers at the
 * bottom can also be called directly with a store item already in hand.
 */
using UnityEngine;

using Soomla;
using Soomla.Store;

public static class EconomyEvents {

    public static event ActivateBuyButtonAction OnActivateBuyButton;
    public delegate void ActivateBuyButtonAction(PurchasableVirtualItem pvi);

    public static event ClearBuyButtonAction OnClearBuyButton;
    /// <summary>
    /// ClearBuyButton and ShowStorePromo carry no item, unlike the two events that take a
    /// PurchasableVirtualItem.
    /// </summary>
    public delegate void ClearBuyButtonAction();

    public static event ShowStorePromoAction OnShowStorePromo;
    public delegate void ShowStorePromoAction();

    public static event ShowStorePromoItemAction OnShowStorePromoItem;
    public delegate void ShowStorePromoItemAction(PurchasableVirtualItem pvi);

    public static void BuyButtonForItem(PlayerItem item)
    {
        PurchasableVirtualItem pvi = GetStoreItem(item.productID);
        if (pvi != null) {
            ActivateBuyButton(pvi);
        }
    }

    public static void BuyButtonForItem(CharacterItem item)
    {
        PurchasableVirtualItem pvi = GetStoreItem(item.ID);
        if (pvi != null) {
            ActivateBuyButton(pvi);
        }
    }

    public static void StorePromoForItem(PlayerItem item)
    {
        PurchasableVirtualItem pvi = GetStoreItem(item.productID);
        if (pvi != null)
        {
            ShowStorePromoItem(pvi);
        }
    }

    public static void StorePromoForItem(CharacterItem item)
    {
        PurchasableVirtualItem pvi = GetStoreItem(item.ID);
        if (pvi != null)
        {
            ShowStorePromoItem(pvi);
        }
    }
    /// <summary>
    /// Asks Soomla's StoreInfo for the id; an id the store doesn't know is logged as an error and
    /// yields null, which the callers above treat as nothing to show.
    /// </summary>
    private static PurchasableVirtualItem GetStoreItem(string id) {
        try {
            return (PurchasableVirtualItem)StoreInfo.GetItemByItemId(id);
        } catch (VirtualItemNotFoundException) {
            Debug.LogError("CUBICLE RUN: store item not found: " + id);
        }

        return null;
    }

    public static void ActivateBuyButton(PurchasableVirtualItem pvi)
    {
        if(OnActivateBuyButton != null) {
            OnActivateBuyButton(pvi);
        }
    }

    public static void ClearBuyButton()
    {
        if (OnClearBuyButton != null)
        {
            OnClearBuyButton();
        }
    }

    public static void ShowStorePromoItem(PurchasableVirtualItem pvi)
    {
        if (OnShowStorePromoItem != null)
        {
            OnShowStorePromoItem(pvi);
        }
    }

    public static void ShowStorePromo()
    {
        if (OnShowStorePromo != null)
        {
            OnShowStorePromo();
        }
    }
}
