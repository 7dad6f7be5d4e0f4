/*
 * Property met when this run's takedown count reaches achievedCount.
 */
using UnityEngine;

public class GameTakedownsProp : Property {
	public override bool CheckAchieved() {
		if(StatsManager.instance.TakeDownCount >= achievedCount) {
			return true;
		}
		return false;
	}
}
