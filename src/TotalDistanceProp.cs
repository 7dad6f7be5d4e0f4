/*
 * Property met when all-time distance reaches achievedCount.
 */
using UnityEngine;

public class TotalDistanceProp : Property {
	public override bool CheckAchieved() {
		if(StatsManager.instance.DistanceTotalTraveled >= achievedCount) {
			return true;
		}
		return false;
	}
}
