/*
 * One day tile in the daily reward strip: setters called by the modal paint its day number, reward
 * kind and locked or unlocked look. While enabled it listens to both unlock events. The tile whose
 * stored day matches the event's day marks itself unlocked, keeps the reward and pulses its check
 * mark, then passes the item or the amount to GameEvents.ShowReward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyRewardItem : MonoBehaviour {
    /// <summary>
    /// Day used to match unlock events. It is 0 until the Day setter runs.
    /// </summary>
    private int rewardDay = 0;

    [SerializeField] private Image background;
    [SerializeField] private Color lockedColor;
    [SerializeField] private Color unlockedColor;

    [SerializeField] private Text day;

    [SerializeField] private GameObject itemReward;
    [SerializeField] private Text itemName;

    [SerializeField] private GameObject currencyReward;
    [SerializeField] private Text currencyAmount;
    [SerializeField] private GameObject check;

    /// <summary>
    /// Reward taken from the last matching unlock event. A non-null rewardItem wins over
    /// rewardCurrency when the reward is shown.
    /// </summary>
    private int rewardCurrency = 0;
    private CharacterItem rewardItem = null;

    public int Day
    {
        set
        {
            rewardDay = value;
            day.text = value.ToString();
        }
    }

    public int CurrencyReward
    {
        set
        {
            // Any amount switches the tile to currency mode; the value is only displayed, not
            // stored.
            currencyReward.SetActive(true);
            itemReward.SetActive(false);
            currencyAmount.text = value.ToString();
        }
    }

    public bool IsItemReward
    {
        set
        {
            currencyReward.SetActive(false);
            itemReward.SetActive(true);
        }
    }

    public CharacterItem ItemReward
    {
        set
        {
            currencyReward.SetActive(false);
            itemReward.SetActive(true);
        }
    }

    public bool Unlocked
    {
        set
        {
            // Unlocked also drives the check mark, so a locked tile shows none.
            if (value)
            {
                background.color = unlockedColor;
                check.SetActive(true);
            }
            else
            {
                background.color = lockedColor;
                check.SetActive(false);
            }
        }
    }

    public bool Current
    {
        set
        {
        }
    }

    private void OnEnable()
    {
        // Each event goes to the unlockReward overload whose signature fits its delegate. The
        // fields are reset on every enable so a reused tile cannot show a reward from an earlier
        // unlock.
        GameEvents.OnUnlockReward += unlockReward;
        GameEvents.OnUnlockRewardItem += unlockReward;
        rewardItem = null;
        rewardCurrency = 0;
    }

    private void OnDisable()
    {
        // Mirrors OnEnable so a disabled or destroyed tile stops receiving the static events.
        GameEvents.OnUnlockReward -= unlockReward;
        GameEvents.OnUnlockRewardItem -= unlockReward;
    }

    private void unlockReward(int day, CharacterItem item)
    {
        // Every tile hears every unlock; only the one whose Day equals the event's day reacts.
        if (day == rewardDay)
        {
            Unlocked = true;
            rewardItem = item;
            StartCoroutine(AnimateUnlock());
        }
    }

    private void unlockReward(int day, int currency)
    {
        if (day == rewardDay)
        {
            Unlocked = true;
            rewardCurrency = currency;
            StartCoroutine(AnimateUnlock());
        }
    }

    private IEnumerator AnimateUnlock()
    {
        check.SetActive(true);
        RectTransform rt = check.GetComponent<RectTransform>();
        // Each yield waits for its nested coroutine to end: the check grows to 1.6 times size,
        // holds for half a second, then shrinks back to 1. Only then is the reward announced.
        yield return StartCoroutine(Utils.ScaleUIObject(rt, new Vector3(1.6f, 1.6f, 1.6f), 5));
        yield return StartCoroutine(Utils.WaitForRealSeconds(0.5f));
        yield return StartCoroutine(Utils.ScaleUIObject(rt, new Vector3(1f, 1f, 1f), 10));

        // An item wins if one was set; otherwise the stored currency is shown, 0 if none came in.
        if (rewardItem != null)
        {
            GameEvents.ShowReward(rewardItem);
        }
        else
        {
            GameEvents.ShowReward(rewardCurrency);
        }
    }
}
