/*
 * Property met when all-time takedowns with item reach achievedCount; with no item it is never
 * met.
 */
using UnityEngine;

public class TotalTakedownsByWeaponProp : Property {
	[SerializeField]
	private PlayerItem item;

	public override bool CheckAchieved() {
		if(item != null && StatsManager.instance.GetTotalWeaponTakedowns(item.itemName) >= achievedCount) { 
			return true;
		}
		return false;
	}
}
