// Stands in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms) as the game uses it.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; }
		bool completed { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine {
	public static class Social {
		private static ISocialPlatform active;

		/// <summary>The platform the calls go to; Google Play Games unless another is set.</summary>
		public static ISocialPlatform Active {
			// Falls back to Play Games here, unlike Unity, whose default platform depends on the
			// build target, such as Game Center on iOS.
			get { return active ?? (active = GooglePlayGames.PlayGamesPlatform.Instance); }
			set { active = value; }
		}

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			Active.LoadAchievements(callback);
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}
