/*
 * Signs out and sets lifetime totals high enough that starting a run meets two achievements at
 * once, and they toast one after the other. At game over the achievements modal comes before the
 * game over panel. Its OK button stays off until the 200 greenback payout lands, and OK empties
 * the unreported list. The Office's list then shows met rows white and the rest gray.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Build;
using static J3RunTests;

/// <summary>J12: achievements met in a run, shown one at a time when signed out, listed and paid at game over.</summary>
public class J12AchievementTests : GameTest {
	[Fact]
	public void AnAchievementMetInARunToastsThenIsListedAndPaidAtGameOverAndTheListShowsWhichAreMet() {
		// Signed out, met achievements toast in the run; J13 covers the signed-in case, where the
		// holder stays empty.
		Run("sign-in refuse");
		Returning();
		StatsManager.instance.SaveData.DistanceTotal = 5000;
		StatsManager.instance.SaveData.TakedownsTotal = 100;
		Run("press Submit");
		While(() => !Shown("achievementHolder/achievementPrefab(Clone)"), 2);
		string first = Text("achievementHolder/achievementPrefab(Clone)/title");
		Assert.Single(EngineHost.Find("Canvas/achievementHolder").GetComponentsInChildren<AchievementUI>());
		// Only one toast is in the holder at a time: 2.1 seconds brings on the second, and another
		// 2.1 leaves none. The two titles are compared sorted because their order is not fixed.
		Run("wait 2.1");
		string second = Text("achievementHolder/achievementPrefab(Clone)/title");
		Assert.Equal(new[] { "Frequent Walker", "Hostile Workplace" }, new[] { first, second }.OrderBy(t => t));
		Run("wait 2.1");
		Assert.False(Shown("achievementHolder/achievementPrefab(Clone)"));

		Run("wait 0.5");
		Run("touch began");
		While(() => !Shown("continueModal"));
		Run("click Canvas/continueModal/cancelButton");
		While(() => !Shown("achievementsModal"), 2);
		Assert.True(Shown("achievementsModal") && !Shown("gameOverPanel"));
		Run("wait 0.4");
		Assert.Equal(first, Text("achievementsModal/itemParent/achievementPrefab(Clone)/title"));
		Assert.Contains("Canvas/achievementsModal/okButton [button, off]", Run("screen"));
		Run("wait 1.5");
		Assert.Equal(200, StoreInventory.GetItemBalance("currency_greenbacks"));
		Run("click Canvas/achievementsModal/okButton");
		Assert.True(Shown("gameOverPanel") && !Shown("achievementsModal"));
		Assert.Empty(StatsManager.instance.AchievementsUnreported);

		Run("press Submit");
		Run("frames 5");
		Run("click Canvas/startPanel/achievementsOpenButton");
		var rows = EngineHost.Find("Canvas/slidersPanel/displayPanel/Achievements").GetComponentsInChildren<AchievementUI>();
		Assert.Equal(5, rows.Length);
		Assert.All(rows, r => Assert.Equal((Get<Text>(r, "title").text == first || Get<Text>(r, "title").text == second) ? Color.white : Color.gray, r.GetComponent<Image>().color));
	}
}
