/*
 * Offers a paid continue when a run ends. On enable it counts down from 5 to 0, one step per
 * second. Paying deducts 100 greenbacks and continues the game; cancelling or letting the count
 * reach its end ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;
using GameAnalyticsSDK;


public class ContinueModal : MonoBehaviour {
	[SerializeField] private Text countdownDisplay;
	[SerializeField] private Button continueButton;
	[SerializeField] private Button cancelButton;	

	private int countdown;
	private int continueAmount;

	void Awake() {
		countdown = 5;
		continueAmount = 100;

		continueButton.onClick.AddListener(clickContinue);
		cancelButton.onClick.AddListener(clickCancel);
	}

	void OnEnable() {
		// Started by name so that StopCoroutine with the same string can halt it from OnDisable
		// and from both click handlers.
		StartCoroutine("ContinueCountDown");
	}

	void OnDisable() {
		StopCoroutine("ContinueCountDown");
	}

	IEnumerator ContinueCountDown() {
		for (int i = countdown; i >= 0; i--) {
			// At i = 5 the button is always off. From 4 down it is on only while the store is
			// initialized and holds at least 100 greenbacks.
			continueButton.interactable = (i <= 4 && SoomlaStore.Initialized && StoreInventory.GetItemBalance("currency_greenbacks") >= continueAmount);
			countdownDisplay.text = i.ToString();
			yield return StartCoroutine(Utils.WaitForRealSeconds(1.0f));
		}
		
		GameEvents.EndGame();
	}

	void clickContinue() {
		// The balance is rechecked at click time, since it can change between countdown ticks.
		if (StoreInventory.GetItemBalance("currency_greenbacks") >= continueAmount) {
			StopCoroutine("ContinueCountDown");
			StoreInventory.TakeItem("currency_greenbacks", continueAmount);
			GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "Greenbacks", continueAmount, "Gameplay", "continue");
			GameEvents.ContinueGame();
			GameAnalytics.NewDesignEvent("Game:Continue:Yes");
		}
	}

	void clickCancel() {
		StopCoroutine("ContinueCountDown");
		GameAnalytics.NewDesignEvent("Game:Continue:No");
		GameEvents.EndGame();
	}
}
