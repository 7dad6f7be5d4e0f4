/*
 * Shows one currency pack for real-money purchase. AddItem stores the pack, fills in its amount
 * and price, and wires the click to StoreManager.BuyItem. Purchase, cancel, refund and
 * balance-change events enable the button again only when they concern the stored pack. These
 * listeners are attached only while the object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Soomla;
using Soomla.Store;

public class BuyCurrencyButton : MonoBehaviour {
	[SerializeField]
	private Text currencyAmount;
	[SerializeField]
	private Text purchaseAmount;
	[SerializeField]
	private Button buyButton;

	private VirtualCurrencyPack product;

	private void OnEnable() {
		// Transactions
		StoreEvents.OnMarketPurchase += onPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onCancelPurchase;
		StoreEvents.OnMarketRefund += onRefund;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChange;
	}

	private void OnDisable() {
		// Transactions
		StoreEvents.OnMarketPurchase -= onPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= onCancelPurchase;
		StoreEvents.OnMarketRefund -= onRefund;
		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChange;
	}

	public void AddItem (VirtualCurrencyPack vc) {
		product = vc;

		// AddItem requires a pack that is bought through the market; any other purchase type makes
		// this cast throw.
		MarketItem marketItem = ((PurchaseWithMarket) product.PurchaseType).MarketItem;

		currencyAmount.text = vc.CurrencyAmount.ToString ();

		if (marketItem.MarketPriceAndCurrency != string.Empty) {
			purchaseAmount.text = marketItem.MarketPriceAndCurrency;
		} else {
			// When there is no localised market price, the raw price string is parsed and shown
			// with two decimals, so "2.5" becomes "$2.50"; double.Parse follows the current
			// culture.
			purchaseAmount.text = "$" + double.Parse (product.PurchaseType.GetPrice ()).ToString ("0.00");
		}

		buyButton.onClick.AddListener (buyButtonClicked);
		// Equipped items and lifetime goods the player already owns leave the button disabled.
		buyButton.interactable = StoreManager.IsPurchasable (product);
	}

	private void buyButtonClicked () {
		StoreManager.BuyItem (product);
	}

	// Event methods

	public void onPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		if (pvi == product) {
			Debug.Log ("CUBICLE RUN: on purchase " + pvi.Name);
			buyButton.interactable = true;
		}
	}

	private void onGoodBalanceChange (VirtualGood good, int balance, int amountAdded) {
		if (good == product) {
			Debug.Log ("CUBICLE RUN: good balance changed " + good.Name);
			buyButton.interactable = true;
		}
	}

	public void onCancelPurchase(PurchasableVirtualItem pvi) {
		if (pvi == product) {
			Debug.Log ("CUBICLE RUN: cancel purchase " + pvi.Name);
			buyButton.interactable = true;
		}
	}

	public void onRefund(PurchasableVirtualItem pvi) {
		if (pvi == product) {
			Debug.Log ("CUBICLE RUN: refund " + pvi.Name);
			buyButton.interactable = true;
		}
	}
}
