/*
 * Marks the save's last reward as claimed yesterday and ends the tutorial, so the Office reloads
 * with the daily reward panel instead of the start panel. One test lets day 5 come due: a currency
 * day paying 100 greenbacks, which is not offered again after the panel is closed and the Office
 * reloaded. The other test lets day 2 come due and reads the character item it grants from that
 * day's cell.
 */
using System;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static Example.Build;

/// <summary>J11: the daily reward a returning player gets in the Office.</summary>
public class J11RewardTests : GameTest {
	/// <summary>The last reward was this day, claimed yesterday; the tutorial ends, which reloads the Office.</summary>
	static void ClaimedYesterday(int day) {
		StatsManager.instance.SaveData.RewardDay = day;
		// A claim dated yesterday keeps the streak going, so the next day due is the stored day
		// plus one, as TheDailyRewardGoesOnFromYesterdaysClaimOnly traces: 4 gives 5 here.
		StatsManager.instance.SaveData.RewardDate = DateTime.Today.AddDays(-1);
		TutorialEvents.TutorialEnd();
		Run("frames 5");
	}

	/// <summary>Whether the day's cell (1 to 7) shows its check.</summary>
	static bool Checked(int day) { return EngineHost.Find("Canvas/rewardPanel/itemParent").transform.GetChild(day - 1).Find("check").gameObject.activeSelf; }

	[Fact]
	public void ADueCurrencyDayUnlocksGrantsItsGreenbacksAndIsNotDueAgainToday() {
		StartGame();
		ClaimedYesterday(4);
		string screen = Run("screen");
		Assert.DoesNotContain("Canvas/startPanel", screen);
		Assert.Equal(7, EngineHost.Find("Canvas/rewardPanel/itemParent").transform.childCount);
		Assert.True(Checked(4));
		Assert.False(Checked(5));

		// Day 5 is unchecked when the panel opens. After two seconds its check, its amount of 100,
		// the balance and the saved RewardDay all show the claim.
		Run("wait 2");
		Assert.True(Checked(5));
		Assert.Contains("Canvas/rewardPanel/RewardDisplay/currencyAmount \"100\"", Run("screen"));
		Assert.Equal(100, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.Equal(5, StatsManager.instance.SaveData.RewardDay);

		Run("click Canvas/rewardPanel/closeButton");
		screen = Run("screen");
		Assert.DoesNotContain("Canvas/rewardPanel", screen);
		Assert.Contains("Canvas/startPanel", screen);
		GameManager.instance.LoadLevel(Scene.Office);
		Run("frames 5");
		Assert.Null(EngineHost.Find("Canvas/rewardPanel"));
		Assert.Equal(100, StoreInventory.GetItemBalance("currency_greenbacks"));
	}

	[Fact]
	public void AnItemDayUnlocksALockedCharacterItem() {
		StartGame();
		ClaimedYesterday(1);
		Run("wait 2");
		// Child index 1 is day 2, the day after the stored day 1. Its private rewardItem field is
		// read to learn which character item was won.
		CharacterItem won = Get<CharacterItem>(EngineHost.Find("Canvas/rewardPanel/itemParent").transform.GetChild(1).GetComponent<DailyRewardItem>(), "rewardItem");
		Assert.False(won.IsLocked);
		Assert.Equal(1, StoreInventory.GetItemBalance(won.ID));
		Assert.Contains("Canvas/rewardPanel/RewardDisplay/itemName \"" + won.Sex + " " + won.Name, Run("screen"));
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_greenbacks"));
	}
}
