/*
 * ToGameOver runs into a co-worker, declines to continue and waits a second on the game over
 * panel. One test pays the 50 greenback Facebook share only once and checks that the tweet URL
 * carries the run's takedowns and distance. The other shows the rate prompt on an odd run past the
 * best counts, and Later puts it off by two days.
 */
using System;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static J3RunTests;

/// <summary>J16: game over's Facebook and Twitter shares and the rate prompt.</summary>
public class J16GameOverTests : GameTest {
	internal static void ToGameOver() {
		RunIntoCoWorker();
		Run("click Canvas/continueModal/cancelButton");
		While(() => !Shown("gameOverPanel"), 2);
		Run("wait 1");
	}

	[Fact]
	public void FacebookShareGivesItsRewardAndTheTweetCarriesTheScore() {
		Returning();
		ToGameOver();
		int greenbacks = StoreInventory.GetItemBalance("currency_greenbacks");
		Assert.Equal("50", Text("gameOverPanel/facebookRewardDisplay"));
		Run("click Canvas/gameOverPanel/facebookButton");
		Assert.Equal(greenbacks + 50, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.Contains("Canvas/gameOverPanel/facebookButton [button, off]", Run("screen"));
		// Fire2 after the share pays nothing more, and the share button is already off.
		Run("press Fire2");
		Assert.Equal(greenbacks + 50, StoreInventory.GetItemBalance("currency_greenbacks"));

		Run("click Canvas/gameOverPanel/twitterButton");
		string score = "I%20just%20scored%200%20takedowns%20and%20traveled%20" + StatsManager.instance.DistanceTraveled + "m%20on%20";
		Assert.Contains(Debug.Lines, l => l.StartsWith("OpenURL: https://twitter.com/intent/tweet?text=" + score));
	}

	[Fact]
	public void TheRatePromptShowsOnAnOddRunPastItsCountsAndLaterPutsItOff() {
		Returning();
		SaveData save = StatsManager.instance.SaveData;
		save.TotalRuns = 10;
		save.DistanceBest = 301;
		save.TakedownsBest = 11;
		ToGameOver();
		Assert.True(Shown("ratingPanel"));
		Run("click Canvas/ratingPanel/laterButton");
		Assert.False(Shown("ratingPanel"));
		// The review date lands within the last minute before two days from now.
		Assert.InRange(save.ReviewDateTime, DateTime.Now.AddDays(2).AddMinutes(-1), DateTime.Now.AddDays(2));

		save.TotalRuns = 12;
		Run("press Submit");
		Run("frames 5");
		ToGameOver();
		// The run count goes from 12 to 13, an odd run, yet the prompt stays hidden after Later.
		Assert.Equal(13, save.TotalRuns);
		Assert.False(Shown("ratingPanel"));
	}
}
