/*
 * Shows the reward announced through GameEvents, either a character item with name and icon or a
 * currency amount. It listens only while enabled and starts with both panels hidden. Each event
 * shows one panel and hides the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDisplay : MonoBehaviour {
    [SerializeField] private GameObject itemReward;
    [SerializeField] private GameObject currencyReward;
    [SerializeField] private Text currencyAmount;
    [SerializeField] private Text itemName;
    [SerializeField] private Image itemIcon;

    private void OnEnable()
    {
        GameEvents.OnShowReward += showReward;
        GameEvents.OnShowRewardItem += showReward;

        itemReward.SetActive(false);
        currencyReward.SetActive(false);
    }

    private void OnDisable()
    {
        GameEvents.OnShowReward -= showReward;
        GameEvents.OnShowRewardItem -= showReward;
    }

    private void showReward(CharacterItem item)
    {
        itemReward.SetActive(true);
        currencyReward.SetActive(false);

        // Feet items leave out the category; every other type adds the category display name after
        // sex and name.
        if (item.Type == CharacterType.Feet)
        {
            itemName.text = item.Sex.ToString() + " " + item.Name;
        }
        else
        {
            itemName.text = item.Sex.ToString() + " " + item.Name + " " + item.Category.DisplayName;
        }
        itemIcon.sprite = item.Icon;
        // Only colourable items have their colour applied as the icon tint.
        if (item.CanColor)
        {
            itemIcon.color = item.Color;
        }
    }

    private void showReward(int currency)
    {
        itemReward.SetActive(false);
        currencyReward.SetActive(true);
        currencyAmount.text = currency.ToString();
    }
}
