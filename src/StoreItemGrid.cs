/*
 * Fills a ScrollGrid with store rows once the store library reports it is initialized, either
 * through the OnSoomlaStoreInitialized event or from Start if that already happened. The
 * serialized type picks the content: goods only, or a watch-ad row, the currency packs and a
 * restore row. Each row is a prefab instance parented to itemParent and filled through an AddItem
 * message.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using Soomla;

public class StoreItemGrid : ScrollGrid {

    private enum StoreItemType {
        Items,
        Currency
    }

    [SerializeField]
    private StoreItemType type;
    [SerializeField]
    private GameObject storeItemPrefab;
    [SerializeField]
    private GameObject restoreItemPrefab;
    [SerializeField]
    private GameObject watchAdPrefab;
    /// <summary>
    /// Guards onStoreStarted so the rows are built only once, even when both the event and Start
    /// call it.
    /// </summary>
    private bool inventoryLoaded = false;

    private void Awake() {
        StoreEvents.OnSoomlaStoreInitialized += onStoreStarted;
    }

    private void OnDestroy() {
        StoreEvents.OnSoomlaStoreInitialized -= onStoreStarted;
    }

    private void Start() {
        if (SoomlaStore.Initialized) {
            onStoreStarted(); // backup, could already be too late for accessing events
        }
    }

    private void onStoreStarted() {
        if (!inventoryLoaded) {
            inventoryLoaded = true;
            // Counts rows for the grid height. With the 43 goods from Products, the Items grid
            // counts 43. With the 3 packs, the Currency grid counts 1 + 3 + 1 = 5.
            int posInc = 0;
            if (type == StoreItemType.Items) {
                addInventory(StoreInfo.Goods);
                posInc += StoreInfo.Goods.Count;
            } else {
                addWatchAd();
                posInc++;
                addInventory(StoreInfo.CurrencyPacks);
                posInc += StoreInfo.CurrencyPacks.Count;
                addRestore();
                posInc++;
            }
            setScrollGridHeight(posInc);
            setScrollTop();
        }
    }

    private void addInventory(List<VirtualGood> inventory) {
        foreach (VirtualGood vg in inventory) {
            GameObject item = Instantiate(storeItemPrefab);
            item.transform.SetParent(itemParent, false);
            // Sends AddItem by name to the new row and its children, where StoreItem receives the
            // item itself.
            item.BroadcastMessage("AddItem", vg);
        }
    }

    private void addInventory(List<VirtualCurrencyPack> inventory) {
        foreach (VirtualCurrencyPack vc in inventory) {
            GameObject item = Instantiate(storeItemPrefab);
            item.transform.SetParent(itemParent, false);
            item.BroadcastMessage("AddItem", vc);
        }
    }

    private void addRestore() {
        GameObject item = Instantiate(restoreItemPrefab);
        item.transform.SetParent(itemParent, false);
    }

    private void addWatchAd() {
        GameObject item = Instantiate(watchAdPrefab);
        item.transform.SetParent(itemParent, false);
    }
}
