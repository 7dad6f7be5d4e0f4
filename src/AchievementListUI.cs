/*
 * Rebuilds the whole achievement list each time the panel is enabled: the grid is cleared, sized
 * for the StatsManager achievement count, filled with one prefab per achievement, and then
 * scrolled to the top.
 */
using UnityEngine;

public class AchievementListUI : ScrollGrid {
	[SerializeField]
	private GameObject achievementItemPrefab;

	private void OnEnable() {
		clearGrid ();

		loadAchievements ();
	}

	private void loadAchievements () {
		AchievementCR[] achievements = StatsManager.instance.Achievements;
		setScrollGridHeight (achievements.Length);

		foreach (AchievementCR achievement in achievements) {
			GameObject newAchievement = Instantiate(achievementItemPrefab);

			// Passing false keeps each item's prefab local layout rather than its world position.
			newAchievement.transform.SetParent (itemParent, false);
			newAchievement.BroadcastMessage("AddAchievementData", achievement, SendMessageOptions.RequireReceiver);
		}

		setScrollTop ();
	}
}
