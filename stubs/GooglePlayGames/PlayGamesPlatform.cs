// Stands in for Google Play Games' PlayGamesPlatform: a local player, scores and achievement progress kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		/// <summary>Host and tests: true makes sign-in refuse, until the host resets.</summary>
		public static bool RefuseSignIn;
		static PlayGamesPlatform() {
			EngineHost.OnReset += () => RefuseSignIn = false;
		}
		public static bool DebugLogEnabled { get; set; }

		private static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance {
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		/// <summary>Best score reported per leaderboard id.</summary>
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		/// <summary>Progress reported per achievement id, in percent.</summary>
		public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

		private readonly LocalPlayer player = new LocalPlayer();

		/// <summary>Starts a fresh platform: no one signed in, nothing reported.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			// The configuration is ignored here, unlike Play Games, which sets up its client from
			// it.
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get { return player; }
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = player.authenticated;
			// Scores stay in memory, unlike Play Games, which posts them to its servers.
			if (ok && (!Scores.ContainsKey(board) || Scores[board] < score)) {
				Scores[board] = score;
			}
			callback?.Invoke(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			bool ok = player.authenticated;
			if (ok && (!Progress.ContainsKey(achievementID) || Progress[achievementID] < progress)) {
				Progress[achievementID] = progress;
			}
			callback?.Invoke(ok);
		}

		public void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> list = new List<IAchievement>();
			foreach (KeyValuePair<string, double> pair in Progress) {
				// Lists only achievements with reported progress, unlike Play Games, which returns
				// all the game defines.
				list.Add(new PlayGamesAchievement(pair.Key, pair.Value >= 100));
			}
			callback(list.ToArray());
		}

		public void ShowAchievementsUI() {
			Debug.Log("Google Play Games: achievements (" + Progress.Count + ")");
			foreach (KeyValuePair<string, double> pair in Progress) {
				Debug.Log("  " + pair.Key + " " + pair.Value + "%");
			}
		}

		public void ShowLeaderboardUI() {
			Debug.Log("Google Play Games: leaderboards (" + Scores.Count + ")");
			foreach (KeyValuePair<string, long> pair in Scores) {
				Debug.Log("  " + pair.Key + " " + pair.Value);
			}
		}

		private class LocalPlayer : ILocalUser {
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback) {
				// Signs in at once with no sign-in screen, unlike Play Games.
				authenticated = !RefuseSignIn;
				Debug.Log("Google Play Games: sign-in " + (authenticated ? "as the local player" : "refused"));
				callback(authenticated);
			}
		}

		private class PlayGamesAchievement : IAchievement {
			public string id { get; private set; }
			public bool completed { get; private set; }

			public PlayGamesAchievement(string id, bool completed) {
				this.id = id;
				this.completed = completed;
			}
		}
	}
}
