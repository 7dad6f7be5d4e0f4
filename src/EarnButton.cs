/*
 * Offers a rewarded video ad that pays greenbacks. OnEnable reads the ad zone and reward from
 * StatsManager settings. setButtonState then either enables the button or starts WaitForAd, which
 * checks once a second until an ad can be shown. A click plays the ad, and afterRewardAd grants
 * the reward only for a finished view before setting the button state again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using Soomla;
using Soomla.Store;

using GameAnalyticsSDK;

public class EarnButton : MonoBehaviour {
	[SerializeField]
	private Text rewardAmountDisplay;

	private Text buttonMessage;
	private Button button;

	private string watchMessage;

	private int rewardAmount;
	private string videoZone;

	private void Awake() {
		button = GetComponentInChildren<Button> ();
		buttonMessage = GetComponentInChildren<Text> ();
		watchMessage = buttonMessage.text;

		button.onClick.AddListener (showRewardAd);
	}

	private void OnEnable() {
		if (StatsManager.instance != null) {
			videoZone = StatsManager.GetSetting ("ad_watch_zone", "rewardedVideoZone");
			rewardAmount = StatsManager.GetSetting ("ad_watch_reward", 50);

			if (rewardAmountDisplay != null) {
				rewardAmountDisplay.text = rewardAmount.ToString ();
			}
		}

		setButtonState ();
	}

	private void setButtonState () {
		if (canShowAd ()) {
			button.interactable = true;
		} else {
			button.interactable = false;

			StartCoroutine (WaitForAd ());
		}
	}

	/// <summary>
	/// Each failed check starts a fresh coroutine after one second. Unity stops coroutines when the
	/// object is deactivated, and OnEnable starts the checking again.
	/// </summary>
	private IEnumerator WaitForAd () {
		if (canShowAd ()) {
			setButtonState ();
		} else {
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (WaitForAd ());
		}
	}

	private bool canShowAd() {
		return (StatsManager.instance != null && StatsManager.instance.CanShowAd && Advertisement.IsReady (videoZone) && SoomlaStore.Initialized);
	}

	private void showRewardAd () {
		// The button is disabled before the ad is shown, so repeated taps cannot start a second
		// ad.
		button.interactable = false;

		if (Advertisement.IsReady (videoZone) && SoomlaStore.Initialized) {
			Advertisement.Show (videoZone, new ShowOptions {
				resultCallback = afterRewardAd
			});

			GameAnalytics.NewDesignEvent ("Store:Button:WatchAd");
		} else {
			setButtonState ();

			GameEvents.ShowError ("There was a problem loading your ad");
		}
	}

	private void afterRewardAd(ShowResult result) {
		if(result == ShowResult.Finished) {
			StoreInventory.GiveItem ("currency_greenbacks", rewardAmount);

			StatsManager.instance.AdShown = true;

			GameAnalytics.NewResourceEvent (GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", rewardAmount, "Ad", "WatchUnityRewardAd");
		}

		setButtonState ();
	}
}
