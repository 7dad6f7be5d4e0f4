using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example {
	public static partial class Scenes {
		/// <summary>Achievements, leaderboards, sharing, replays and the rate prompt: one achievement row prefab for the
		/// toasts, the game over modal and the slider's list; the toast holder with the in-game queue; the rate and big
		/// screenshot panels; game over's thumbnail; the start screen's leaderboard button.</summary>
		static partial void OfficeAchievements(GameObject canvas) {
			var ui = canvas.GetComponent<UIManager>();
			GameObject row = EngineHost.Prefab("achievementPrefab", typeof(Image), typeof(AchievementUI));
			Set(row.GetComponent<AchievementUI>(), "achievedColor", Color.white);
			Set(row.GetComponent<AchievementUI>(), "notAchievedColor", Color.gray);
			Set(ui, "achievementPrefab", row);
			GameObject holder = UI("achievementHolder", canvas.transform, typeof(AchievementInGame));
			Set(ui, "achievementHolder", holder.transform);
			Set(holder.GetComponent<AchievementInGame>(), "achievementItemPrefab", row);
			Set(Panel(ui, "achievementsModal", canvas, typeof(AchievementModal)).GetComponent<AchievementModal>(), "achievementPrefab", row);
			Set(canvas.transform.Find("slidersPanel/displayPanel/Achievements").GetComponent<AchievementListUI>(), "achievementItemPrefab", row);

			Panel(ui, "ratingPanel", canvas, typeof(RateModal));
			// Saved hidden, as its image hides itself for good when it wakes with no screenshot.
			GameObject big = Panel(ui, "bigScreenshotPanel", canvas);
			big.SetActive(false);
			UI("screenshot", big.transform, typeof(Image), typeof(BigScreenshotButton));
			var gameOver = canvas.transform.Find("gameOverPanel").GetComponent<GameOver>();
			GameObject thumbnail = UI("screenshot", gameOver.transform, typeof(Image), typeof(BigScreenshotButton));
			Set(thumbnail.GetComponent<BigScreenshotButton>(), "show", true);
			Set(gameOver, "screenshot", thumbnail.GetComponent<Image>());

			GameObject board = UI("leaderboardButton", canvas.transform.Find("startPanel"), typeof(Image), typeof(LeaderboardButton));
			Set(board.GetComponent<LeaderboardButton>(), "enableColor", Color.white);
		}
	}
}
