/*
 * Shows a modal message box for store transactions. The box is hidden at Start, opens with a
 * status text when a restore or market purchase begins, and closes when the restore finishes or
 * the purchase completes or is cancelled. Store errors and unsupported billing show a message that
 * a coroutine hides after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Soomla;
using Soomla.Store;

public class StoreUI : MonoBehaviour {
	[SerializeField]
	private GameObject modalBox;
	[SerializeField]
	private Text modalMessage;

	/// <summary>
	/// Handlers are added in Awake and removed at destroy, so they stay subscribed while the object
	/// is hidden and shown again.
	/// </summary>
	private void Awake() {
		// Transactions
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
	}

	private void Start() {
		hideMessage();
	}

	private void OnDestroy() {
		// Transactions
		StoreEvents.OnRestoreTransactionsStarted -= onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
		StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError -= onUnexpectedStoreError;
		StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
	}

	private void onRestoreTransactionsStarted() {
		showMessage("Restoring Purchases");
	}

	/// <summary>
	/// The box closes whether or not the restore succeeded.
	/// </summary>
	private void onRestoreTransactionsFinished(bool success) {
		hideMessage();
	}

	private void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		showMessage("Purchasing " + pvi.Name);
	}

	/// <summary>
	/// The box closes on completion, whatever item was bought.
	/// </summary>
	private void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		hideMessage();
	}

	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi) {
		hideMessage();
	}
	
	private void onUnexpectedStoreError (int error) {
		showMessage("We've had some problem. Maybe you can try that again.");
		StartCoroutine (HideMessageAfter ());
	}

	private void onBillingNotSupported() {
		showMessage("Purchases not enabled. Please check your settings and try again.");
		StartCoroutine (HideMessageAfter ());
	}

	// Helper methods

	private void showMessage (string msg) {
		// There is one shared box, so a new message replaces whatever text is showing.
		modalBox.SetActive (true);
		modalMessage.text = msg;
	}

	private void hideMessage () {
		modalBox.SetActive (false);
	}

	// Coroutines

	private IEnumerator HideMessageAfter (float seconds = 2.0f) {
		// The box is hidden unconditionally, so a message shown during the wait is closed as well.
		yield return new WaitForSeconds (seconds);
		hideMessage();
	}
}
