/*
 * Builds a seven-day reward strip each time the modal is enabled and unlocks today's reward.
 * OnEnable clears old tiles, disables the close button and starts UnlockRewards. That coroutine
 * makes one DailyRewardItem per day and works out each day's reward. After half a second it raises
 * the unlock event that the matching tile reacts to, and only then can the modal be closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyRewardModal : MonoBehaviour {
    [SerializeField] private GameObject rewardDayPrefab;
    [SerializeField] private Transform itemParent;
    [SerializeField] private Button closeButton;

    private void Awake()
    {
        closeButton.onClick.AddListener(close);
    }

    private void OnEnable()
    {
        foreach (Transform child in itemParent)
        {
            Destroy(child.gameObject);
        }
        // Close stays disabled until UnlockRewards finishes. If StatsManager.instance is null the
        // coroutine never starts, so the button stays disabled.
        closeButton.enabled = false;

        if (StatsManager.instance != null)
        {
            StartCoroutine(UnlockRewards());
        }
    }

    private void close()
    {
        // During the tutorial, closing advances the tutorial instead of unpausing and hiding the
        // modal.
        if (GameManager.InTutorial)
        {
            TutorialEvents.NextStep();
        }
        else
        {
            GameEvents.PauseGame(false);
            this.gameObject.SetActive(false);
        }
    }

    private IEnumerator UnlockRewards()
    {
        int baseReward = 25;
        int currencyReward = 0;
        CharacterItem itemReward = null;

        // Compared against days 1 to 7 below: earlier days show unlocked, and this day gets its
        // reward from the event.
        int rewardDay = StatsManager.instance.SaveData.GetRewardDay();

        // Days 2 and 4 give an item; every other day gives currency.
        List<int> itemRewardDays = new List<int>() { 2, 4 };

        for (int i = 1; i <= 7; i++)
        {
            GameObject newRewardDay = Instantiate(rewardDayPrefab);
            newRewardDay.transform.SetParent(itemParent, false);
            DailyRewardItem newRewardDayClass = newRewardDay.GetComponent<DailyRewardItem>();
            newRewardDayClass.Day = i;
            newRewardDayClass.Unlocked = i < rewardDay;

            if (itemRewardDays.FindIndex(item => item == i) >= 0)
            {
                newRewardDayClass.IsItemReward = true;
                if (i == rewardDay)
                {
                    itemReward = StatsManager.instance.CharacterBuild.GetRewardItem();
                }
            }
            else
            {
                // The amount grows by 25 only on currency days, skipping item days. Day 1 gets 50,
                // day 3 gets 75, day 5 gets 100, day 6 gets 125 and day 7 gets 150.
                baseReward += 25;
                newRewardDayClass.CurrencyReward = baseReward;
                if (i == rewardDay)
                {
                    currencyReward = baseReward;
                }
            }
        }

        // All seven tiles exist with their Day set before this point, so only the matching one
        // reacts to the event raised after the delay.
        yield return StartCoroutine(Utils.WaitForRealSeconds(.5f));
        // If GetRewardItem returns null, or rewardDay is outside 1 to 7, this falls through to the
        // currency event with currencyReward still 0.
        if (itemReward != null)
        {
            GameEvents.UnlockReward(rewardDay, itemReward);
        }
        else
        {
            GameEvents.UnlockReward(rewardDay, currencyReward);
        }
        
        closeButton.enabled = true;
    }
}
