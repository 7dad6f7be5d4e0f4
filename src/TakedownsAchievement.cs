/*
 * Marks the achievement when takedowns is reached, choosing the statistic with two switches. Item
 * picks that weapon's takedowns over all takedowns, and game picks the current run over all-time
 * totals; it then reports.
 */
using UnityEngine;

public class TakedownsAchievement : AchievementCR {
	[SerializeField]
	protected int takedowns; 
	[SerializeField]
	private PlayerItem item;
	[SerializeField]
	private bool game;

	public override void CheckAchieved() {
		if(Tracker != null && !Tracker.Achieved) {
			if(!item && game && StatsManager.instance.TakeDownCount >= takedowns) {
				Tracker.Achieved = true;
			} else if(item && game && StatsManager.instance.GetWeaponTakedowns(item.itemName) >= takedowns) { 
				Tracker.Achieved = true;
			} else if(!item && !game && StatsManager.instance.TakeDownTotalCount >= takedowns) {
				Tracker.Achieved = true;
			} else if(item && !game && StatsManager.instance.GetTotalWeaponTakedowns(item.itemName) >= takedowns) {
				Tracker.Achieved = true;
			}
			reportAchievement();
		}
	}
}
