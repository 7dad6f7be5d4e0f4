/*
 * Drives the store's buy button from economy events. OnActivateBuyButton stores the chosen item
 * and shows its name and price, while OnClearBuyButton returns the button to the promo text with
 * no item. A click buys the item through StoreManager when the player can afford it; otherwise it
 * asks EconomyEvents to show a store promo for that item. Store purchase events then change the
 * label or enable the button again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Soomla;
using Soomla.Store;

public class BuyButton : MonoBehaviour {
	[SerializeField]
	private Text buyPromoText;
	[SerializeField]
	private Text buyText;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private GameObject currencyIcon;

	private Button button;
	private PurchasableVirtualItem product;

	private void Awake() {
		button = GetComponent<Button> ();
		button.onClick.AddListener (buyItem);
		// resetButton uses the button field, so GetComponent must run first; the button starts
		// disabled with no product.
		resetButton ();
	}

	private void OnEnable () {
		EconomyEvents.OnActivateBuyButton += activateButton;
		EconomyEvents.OnClearBuyButton += resetButton;

		// Transactions
		StoreEvents.OnMarketPurchase += onPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onCancelPurchase;
	}

	private void OnDisable () {
		EconomyEvents.OnActivateBuyButton -= activateButton;
		EconomyEvents.OnClearBuyButton -= resetButton;

		// Transactions
		StoreEvents.OnMarketPurchase -= onPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= onCancelPurchase;
	}

	private void resetButton () {
		product = null;
		button.interactable = false;
		buyText.gameObject.SetActive (false);
		priceText.gameObject.SetActive (false);
		buyPromoText.gameObject.SetActive (true);
		currencyIcon.SetActive (false);
	}

	private void activateButton (PurchasableVirtualItem pvi) {
		product = pvi;
		buyPromoText.gameObject.SetActive (false);
		buyText.gameObject.SetActive (true);
		priceText.gameObject.SetActive (true);
		currencyIcon.SetActive (true);

		buyText.text = "Buy " + pvi.Name;
		priceText.text = product.PurchaseType.GetPrice ();

		button.interactable = true;
	}

	private void buyItem () {
		if (product != null) {
			if (product.CanAfford ()) {
				button.interactable = false;

				StoreManager.BuyItem (product);

				// The product is cleared right after the buy call, so a second click does nothing
				// until another item is activated.
				resetButton ();
			} else {
				EconomyEvents.ShowStorePromoItem (product);
			}
		}
	}

	// Event methods

	private void onPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		buyText.text = "Thanks!";
	}

	private void onCancelPurchase(PurchasableVirtualItem pvi) {
		button.interactable = true;
	}
}
