/*
 * Shows unlocked achievements one at a time as in-game pop-ups. Start hands addToAchievementQueue
 * to UIManager as a callback, and each achievement it receives is queued. A coroutine shows the
 * front entry for two seconds, removes it, then starts itself again until the queue is empty. The
 * isRunning flag stops a second display loop from starting while one is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementInGame : MonoBehaviour {
	[SerializeField]
	private GameObject achievementItemPrefab;

	List<AchievementCR> achievementQueue;
	private bool isRunning;

	private void Awake() {
		achievementQueue = new List<AchievementCR> ();
	}

	private void Start() {
		UIManager.instance.AchievementCallback (new AchievedInGame (addToAchievementQueue));
	}

	private void addToAchievementQueue (AchievementCR achievement) {
		// Contains stops a repeat unlock of the same achievement from being shown twice while it
		// is still waiting in the queue.
		if (!achievementQueue.Contains (achievement)) {
			achievementQueue.Add (achievement);
		}

		if (!isRunning) {
			StartCoroutine (DisplayAchievements ());
		}
	}

	private IEnumerator DisplayAchievements () {
		isRunning = true;

		AchievementCR toDisplay = achievementQueue [0];

		GameObject newAchievement = Instantiate(achievementItemPrefab);
		newAchievement.transform.SetParent (gameObject.transform);

		Utils.SetZeroPosition (newAchievement);

		newAchievement.BroadcastMessage("AddAchievementData", toDisplay, SendMessageOptions.RequireReceiver);

		yield return new WaitForSeconds (2.0f);

		Destroy (newAchievement);
		achievementQueue.Remove (toDisplay);

		if (achievementQueue.Count > 0) {
			StartCoroutine (DisplayAchievements ());
		} else {
			isRunning = false;
		}
	}
}
