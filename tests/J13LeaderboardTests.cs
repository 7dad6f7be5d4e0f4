/*
 * Signed in, a run into a co-worker reports achievement progress to PlayGamesPlatform.Instance.
 * Once the achievements modal is dismissed, it also reports the run's distance, takedowns and
 * per-weapon scores. Signed out, the leaderboard button is gray; a click with sign-in accepted
 * signs in and turns it white, and the next click opens the boards.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static J3RunTests;

/// <summary>J13 (and J12 signed in): achievements and, at game over, scores go to the platform; the leaderboard
/// button signs in when signed out.</summary>
public class J13LeaderboardTests : GameTest {
	[Fact]
	public void SignedInAchievementsAndTheRunsScoresGoToThePlatform() {
		Returning();
		StatsManager.instance.SaveData.DistanceTotal = 5000;
		StatsManager.instance.SaveData.SetWeaponTakedowns(new Dictionary<string, int> { { "Rubber Band", 3 } });
		RunIntoCoWorker();
		// A stored 5000 total distance meets the distance achievement, which reports 100 progress,
		// and no toast appears because signed-in achievements go to the platform.
		Assert.Equal(100, PlayGamesPlatform.Instance.Progress["ach_total_distance"]);
		Assert.Null(EngineHost.Find("Canvas/achievementHolder").GetComponentInChildren<AchievementUI>());
		int distance = StatsManager.instance.DistanceTraveled;
		Run("click Canvas/continueModal/cancelButton");
		While(() => !Shown("achievementsModal"), 2);
		Run("wait 1.5");
		Run("click Canvas/achievementsModal/okButton");
		Assert.True(Shown("gameOverPanel"));
		Assert.Equal(distance, PlayGamesPlatform.Instance.Scores["board_distance"]);
		// This run scores 0 takedowns, while the rubber band board gets 3, the per-weapon count
		// set before the run.
		Assert.Equal(0, PlayGamesPlatform.Instance.Scores["board_takedowns"]);
		Assert.Equal(3, PlayGamesPlatform.Instance.Scores["board_rubberband"]);
		Run("click Canvas/gameOverPanel/leaderboardButton");
		Assert.Contains("  board_distance " + distance, Debug.Lines);
	}

	[Fact]
	public void SignedOutTheLeaderboardButtonIsGrayAndSignsInThenShowsTheBoards() {
		Run("sign-in refuse");
		Returning();
		Image button = EngineHost.Find("Canvas/startPanel/leaderboardButton").GetComponent<Image>();
		Assert.Equal(Color.gray, button.color);
		Run("sign-in accept");
		Run("click Canvas/startPanel/leaderboardButton");
		Assert.True(GameManager.instance.SocialSignedIn);
		Assert.Equal(Color.white, button.color);
		Run("click Canvas/startPanel/leaderboardButton");
		Assert.Contains("Google Play Games: leaderboards (0)", Debug.Lines);
		Run("click Canvas/startPanel/achievementsOpenButton");
		Assert.Contains("Google Play Games: achievements (0)", Debug.Lines);
	}
}
