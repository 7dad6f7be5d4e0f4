/*
 * Drives one row of the store. AddItem fills the row from either a greenback-priced good or a
 * real-money currency pack, stores that item in product, and hooks up the buy button. A click
 * checks whether the item can be afforded, disables the button and starts the purchase. Store
 * events then report the outcome, and each handler that concerns this row recomputes the button
 * and the purchased marker from StoreManager.IsPurchasable. AddItem has to run before any of this,
 * because setInteractable reads product.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class StoreItem : MonoBehaviour {
    [SerializeField]
    private Text name;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Button buyButton;
    [SerializeField]
    private Text cashPrice;
    [SerializeField]
    private Text greenbackPrice;
    [SerializeField]
    private GameObject greenbackIcon;
    [SerializeField]
    private GameObject purchased;

    /// <summary>
    /// Set only by AddItem. The event handlers compare incoming items against it by reference.
    /// </summary>
    private PurchasableVirtualItem product;

    void Awake() {
        // Handlers are added in Awake and removed at destroy, so a row hidden and shown again still
        // hears these events.
        StoreEvents.OnMarketPurchase += onPurchase;
        StoreEvents.OnMarketPurchaseCancelled += onCancelPurchase;
        StoreEvents.OnMarketRefund += onRefund;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChange;
        StoreEvents.OnUnexpectedStoreError += onStoreError;
        StoreEvents.OnBillingNotSupported += onBillingNotSupported;
        // Hidden until setInteractable shows it for an item that can no longer be bought.
        purchased.SetActive(false);
    }

    private void OnDestroy() {
        StoreEvents.OnMarketPurchase -= onPurchase;
        StoreEvents.OnMarketPurchaseCancelled -= onCancelPurchase;
        StoreEvents.OnMarketRefund -= onRefund;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChange;
        StoreEvents.OnUnexpectedStoreError -= onStoreError;
        StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
    }

    /// <summary>
    /// Shows the greenback price and icon and hides the cash price, the reverse of the pack
    /// overload below.
    /// </summary>
    public void AddItem(VirtualGood vg) {
        greenbackIcon.SetActive(true);
        greenbackPrice.gameObject.SetActive(true);
        cashPrice.gameObject.SetActive(false);

        product = vg;
        name.text = product.Name;
        description.text = product.Description;
        // Relies on the good being priced with PurchaseWithVirtualItem, as every good in Products
        // is. For DOUBLE_AMMO_LTVG this shows 400.
        greenbackPrice.text = ((PurchaseWithVirtualItem)vg.PurchaseType).Amount.ToString();
        buyButton.onClick.AddListener(buyButtonClicked);

        setInteractable(StoreManager.IsPurchasable(product));
    }

    public void AddItem(VirtualCurrencyPack vc) {
        greenbackIcon.SetActive(false);
        greenbackPrice.gameObject.SetActive(false);
        cashPrice.gameObject.SetActive(true);

        product = vc;
        var mkt = ((PurchaseWithMarket)vc.PurchaseType).MarketItem;
        // Market values win when they are non-empty. An empty market title falls back to the
        // pack's own name, for example "500 Greenbacks".
        name.text = mkt.MarketTitle != string.Empty ? mkt.MarketTitle : vc.Name;
        description.text = mkt.MarketDescription != string.Empty ? mkt.MarketDescription : vc.Description;
        // When the market supplies no price string, GetPrice on the pack's purchase type gives the
        // configured price instead, so the text still starts with "Buy ".
        cashPrice.text = "Buy " + (mkt.MarketPriceAndCurrency != string.Empty ? mkt.MarketPriceAndCurrency : vc.PurchaseType.GetPrice());
        buyButton.onClick.AddListener(buyButtonClicked);

        setInteractable(StoreManager.IsPurchasable(product));
    }

    private void buyButtonClicked() {

        // The button is disabled before the purchase call so a second tap cannot start another
        // purchase while one is pending. The result events re-enable it.
        if (StoreInventory.CanAfford(product.ItemId)) {
            setInteractable(false);

            StoreManager.BuyItem(product);
        } else {
            GameEvents.ShowError("Not enough Greenbacks");
        }
    }

    public void onPurchase(PurchasableVirtualItem pvi, string payload, System.Collections.Generic.Dictionary<string, string> extra) {
        // Every row receives every market event. The reference comparison means only the row
        // holding this exact item object reacts.
        if (pvi == product) {
            Debug.Log("CUBICLE RUN: on purchase " + pvi.Name);
            setInteractable(StoreManager.IsPurchasable(product));
        }
    }

    void onGoodBalanceChange(VirtualGood good, int balance, int amountAdded) {
        if (good == product) {
            Debug.Log("CUBICLE RUN: good balance changed " + good.Name);
            setInteractable(StoreManager.IsPurchasable(product));
        }
    }

    public void onCancelPurchase(PurchasableVirtualItem pvi) {
        if (pvi == product) {
            Debug.Log("CUBICLE RUN: cancel purchase " + pvi.Name);
            setInteractable(StoreManager.IsPurchasable(product));
        }
    }

    public void onRefund(PurchasableVirtualItem pvi) {
        if (pvi == product) {
            Debug.Log("CUBICLE RUN: refund " + pvi.Name);
            setInteractable(StoreManager.IsPurchasable(product));
        }
    }

    // A failed purchase names no item, so every row takes its state from the store again.
    void onStoreError(int error) {
        setInteractable(StoreManager.IsPurchasable(product));
    }

    void onBillingNotSupported() {
        setInteractable(StoreManager.IsPurchasable(product));
    }

    /// <summary>
    /// The button follows the argument, but the purchased marker is recomputed here. During a
    /// pending buy, enable is false while IsPurchasable is still true, so the button is greyed out
    /// and the marker stays hidden.
    /// </summary>
    private void setInteractable(bool enable) {
        Debug.Log("CUBICLE RUN: is item " + product.Name + " with type " + product.GetType() + " interactable? " + enable);
        buyButton.interactable = enable;
        purchased.SetActive(!StoreManager.IsPurchasable(product));
    }
}
