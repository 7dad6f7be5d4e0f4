/*
 * Shows each unreported achievement from StatsManager as a row in the inherited scroll grid, one
 * row every 0.3 seconds, and logs each reward to analytics. It then credits the summed greenbacks
 * in one store grant. OK stays disabled until that grant step has run. With nothing unreported,
 * the modal asks to be closed at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;
using GameAnalyticsSDK;


public class AchievementModal : ScrollGrid {
	[SerializeField] private GameObject achievementPrefab;
	[SerializeField] private Button okButton;

	void Awake() {
		okButton.onClick.AddListener(clickOK);
	}

	void OnEnable() {
		if (StatsManager.instance != null && StatsManager.instance.AchievementsUnreported.Count > 0) {
			StartCoroutine(AddAchievements());
		} else {
			GameEvents.CloseAchievements();
		}
    }

	private IEnumerator AddAchievements() {
		okButton.interactable = false;

		int greenbackEarned = 0;
		int items = 0;

		yield return StartCoroutine(Utils.WaitForRealSeconds(0.3f));
		
		foreach (AchievementCR achievement in StatsManager.instance.AchievementsUnreported) {	
			GameObject newAch = Instantiate(achievementPrefab);
			newAch.transform.SetParent(itemParent, false);
			newAch.BroadcastMessage("AddAchievementData", achievement);

			greenbackEarned += achievement.Greenbacks;
			GameAnalytics.NewResourceEvent (GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "greenbacks", achievement.Greenbacks, "Achievement", achievement.Title);
			items++;
			// The grid is resized and scrolled after every row, so the newest achievement stays in
			// view while rows keep arriving.
			setScrollGridHeight(items);
			setScrollTop();

			yield return StartCoroutine(Utils.WaitForRealSeconds(0.3f));
		}

		yield return StartCoroutine(Utils.WaitForRealSeconds(0.5f));
		if (SoomlaStore.Initialized) {
			// Rewards of 10, 20 and 5 give one grant of 35. If the store isn't initialized,
			// nothing is granted.
			StoreInventory.GiveItem("currency_greenbacks", greenbackEarned);
		}

		okButton.interactable = true;
	}

	private void clickOK() {
		GameEvents.CloseAchievements();
	}

}
