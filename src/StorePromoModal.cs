/*
 * Store promo modal: on first enable it fills a list with one entry per currency pack in the store
 * catalogue. By default it shows a generic greenbacks pitch. SetItem changes this to a prompt for
 * one item, worded by whether the player can afford it. It also finds an icon, shows the buy
 * button and raises ActivateBuyButton for that item. Cancel just hides the modal.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class StorePromoModal : MonoBehaviour {
    [SerializeField] private Button cancelButton;
    [SerializeField] private Transform currencyParent;
    [SerializeField] private GameObject currencyPrefab;
    [SerializeField] private Text title;
    [SerializeField] private Text desc;
    [SerializeField] private GameObject buyButton;
    [SerializeField] private Image productImage;

    /// <summary>
    /// Stops pack entries from being added again on later enables. It is set only inside the loop,
    /// so an empty pack list is tried again next time.
    /// </summary>
    private bool currencyLoaded = false;

    private void Awake() {
        buyButton.SetActive(false);
        cancelButton.onClick.AddListener(closeModal);
        title.text = "Greenbacks";
        desc.text = "Earn more by watching a sponsored message, playing or purchasing!";
    }

    private void OnEnable()
    {
        if (!currencyLoaded)
        {
            foreach (VirtualCurrencyPack pack in StoreInfo.CurrencyPacks)
            {
                GameObject item = Instantiate(currencyPrefab);
                item.transform.SetParent(currencyParent, false);
                // BroadcastMessage hands the pack to any AddItem method on the entry or its
                // children.
                item.BroadcastMessage("AddItem", pack);
                currencyLoaded = true;
            }
        }
    }

    public void SetItem(PurchasableVirtualItem pvi)
    {
        PurchaseWithVirtualItem pType = (PurchaseWithVirtualItem)pvi.PurchaseType;
        // Affordability changes only the wording; the buy button is shown either way.
        if (pvi.CanAfford())
        {
            title.text = "Buy It Now!";
            desc.text = "What can I do to put you in that shiny new " + pvi.Name + " today?";
        }
        else
        {
            title.text = "Not Enough Greenbacks";
            desc.text = "Earn more by watching a sponsored message, playing or purchasing!";
        }
        setProductIcon(pvi.ItemId);
        buyButton.SetActive(true);
        EconomyEvents.ActivateBuyButton(pvi);
    }

    private void setProductIcon(string id)
    {
        CharacterItem charItem = StatsManager.instance.CharacterBuild.GetItemById(id);
        // Untinted unless a colourable item sets its colour, so no tint is left from a previous item.
        productImage.color = Color.white;
        // Character items are checked first. The inventory lookup by product id runs only when the
        // character build has no item with this id, and if neither has one the image is left
        // without a sprite.
        if (charItem != null)
        {
            productImage.sprite = charItem.Icon;
            if (charItem.CanColor)
            {
                productImage.color = charItem.Color;
            }
        }
        else
        {
            PlayerItem plItem = InventoryManager.instance.GetItemByProductId(id);
            if (plItem != null)
            {
                productImage.sprite = plItem.sprite;
            }
            else
            {
                productImage.sprite = null;
            }
        }
    }

    private void closeModal()
    {
        this.gameObject.SetActive(false);
    }
}
