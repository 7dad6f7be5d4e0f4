/*
 * Marks the achievement once distance is reached, using the current run's distance when game is
 * set and the all-time total otherwise, then reports it.
 */
using UnityEngine;

public class DistanceAchievement : AchievementCR {
	[SerializeField]
	protected int distance; 
	[SerializeField]
	private bool game;

	public override void CheckAchieved() {
		if(Tracker != null && !Tracker.Achieved) {
			if(game && StatsManager.instance.DistanceTraveled >= distance) {
				Tracker.Achieved = true;
			} else if(!game && StatsManager.instance.DistanceTotalTraveled >= distance) {
				Tracker.Achieved = true;
			}
			reportAchievement();
		}
	}
}
