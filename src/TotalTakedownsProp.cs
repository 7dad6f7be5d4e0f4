/*
 * Property met when the all-time takedown count reaches achievedCount.
 */
using UnityEngine;

public class TotalTakedownsProp : Property {
	public override bool CheckAchieved() {
		if(StatsManager.instance.TakeDownTotalCount >= achievedCount) {
			return true;
		}
		return false;
	}
}
