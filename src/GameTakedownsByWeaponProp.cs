/*
 * Property met when this run's takedowns with item reach achievedCount; with no item it is never
 * met.
 */
using UnityEngine;

public class GameTakedownsByWeaponProp : Property {
	[SerializeField]
	private PlayerItem item;

	public override bool CheckAchieved() {
		if(item != null && StatsManager.instance.GetWeaponTakedowns(item.itemName) >= achievedCount) { 
				return true;
		}
		return false;
	}
}
