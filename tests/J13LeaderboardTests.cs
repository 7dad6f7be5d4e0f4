using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static J3RunTests;

/// <summary>J13: scores go to their boards at game over when signed in; the leaderboard button signs in.</summary>
public class J13LeaderboardTests : GameTest {
	[Fact]
	public void SignedInTheRunsScoresGoToTheirBoardsAtGameOver() {
		Returning();
		StatsManager.instance.SaveData.SetWeaponTakedowns(new Dictionary<string, int> { { "Rubber Band", 3 } });
		RunIntoCoWorker();
		int distance = StatsManager.instance.DistanceTraveled;
		Run("click Canvas/continueModal/cancelButton");
		While(() => !Shown("gameOverPanel"), 2);
		Assert.Equal(distance, PlayGamesPlatform.Instance.Scores["board_distance"]);
		Assert.Equal(0, PlayGamesPlatform.Instance.Scores["board_takedowns"]);
		Assert.Equal(3, PlayGamesPlatform.Instance.Scores["board_rubberband"]);
		Run("click Canvas/gameOverPanel/leaderboardButton");
		Assert.Contains("  board_distance " + distance, Debug.Lines);
	}

	[Fact]
	public void SignedOutTheLeaderboardButtonIsGrayAndSignsInThenShowsTheBoards() {
		PlayGamesPlatform.RefuseSignIn = true;
		Returning();
		Image button = EngineHost.Find("Canvas/startPanel/leaderboardButton").GetComponent<Image>();
		Assert.Equal(Color.gray, button.color);
		PlayGamesPlatform.RefuseSignIn = false;
		Run("click Canvas/startPanel/leaderboardButton");
		Assert.True(GameManager.instance.SocialSignedIn);
		Assert.Equal(Color.white, button.color);
		Run("click Canvas/startPanel/leaderboardButton");
		Assert.Contains("Google Play Games: leaderboards (0)", Debug.Lines);
		Run("click Canvas/startPanel/achievementsOpenButton");
		Assert.Contains("Google Play Games: achievements (0)", Debug.Lines);
	}
}
