// Stands in for Unity Ads (UnityEngine.Advertisements): ready once initialized, every ad shown finishes.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		private static bool initialized;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady(string placementId) {
			return initialized;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			if (!initialized) {
				Debug.LogError("Unity Ads: not initialized");
				return;
			}
			Debug.Log("Unity Ads: showed " + placementId);
			if (showOptions != null && showOptions.resultCallback != null) {
				// Every ad finishes at once here; Unity Ads shows the ad and can report it skipped
				// or failed.
				showOptions.resultCallback(ShowResult.Finished);
			}
		}
	}
}
