/*
 * Property met when the current run's distance reaches achievedCount; it logs that distance when
 * met.
 */
using UnityEngine;

public class GameDistanceProp : Property {
	public override bool CheckAchieved() {
		if(StatsManager.instance.DistanceTraveled >= achievedCount) {
			Debug.Log ("You just achieved this with a distance of "+StatsManager.instance.DistanceTraveled);
			return true;
		}
		return false;
	}
}
