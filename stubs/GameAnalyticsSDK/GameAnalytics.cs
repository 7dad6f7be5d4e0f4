// Stands in for the GameAnalytics SDK: each event is printed as a log line.
using UnityEngine;

namespace GameAnalyticsSDK {
	public class GA_Resource {
		public enum GAResourceFlowType {
			GAResourceFlowTypeSource,
			GAResourceFlowTypeSink
		}
	}

	public class GA_Progression {
		public enum GAProgressionStatus {
			GAProgressionStatusStart,
			GAProgressionStatusComplete,
			GAProgressionStatusFail
		}
	}

	/// <summary>
	/// Events are only logged here, never sent; the GameAnalytics SDK queues them and sends them to
	/// its servers.
	/// </summary>
	public static class GameAnalytics {
		public static void NewDesignEvent(string eventName) {
			Debug.Log("GameAnalytics: design " + eventName);
		}

		public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
			Debug.Log("GameAnalytics: resource " + flowType + " " + amount + " " + currency + " " + itemType + ":" + itemId);
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression) {
			Debug.Log("GameAnalytics: progression " + status + " " + progression);
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression, int score) {
			Debug.Log("GameAnalytics: progression " + status + " " + progression + " score " + score);
		}

		/// <summary>
		/// The receipt and signature are ignored here.
		/// </summary>
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
			Debug.Log("GameAnalytics: business " + amount + " " + currency + " " + itemType + ":" + itemId + " in " + cartType);
		}
	}
}
