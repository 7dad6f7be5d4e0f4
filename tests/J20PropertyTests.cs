/*
 * Builds each achievement Property as a fresh ScriptableObject while a run is going, with one
 * takedown added for the equipped rubber band. It sets achievedCount to the stat the property
 * tracks, where it must be met, then one above, where it must not. The weapon total expected is 5,
 * the stored 4 plus this run's takedown, while overall takedowns expect the saved 30.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Example.Build;
using static J3RunTests;

/// <summary>J20: each achievement property against its stat, in a run after earlier ones.</summary>
public class J20PropertyTests : GameTest {
	static T Prop<T>(PlayerItem item = null) where T : Property {
		T prop = ScriptableObject.CreateInstance<T>();
		if (item != null) Set(prop, "item", item);
		return prop;
	}

	[Fact]
	public void EachPropertyIsMetAtItsStatAndNotBelow() {
		Returning();
		SaveData save = StatsManager.instance.SaveData;
		save.DistanceTotal = 700;
		save.TakedownsTotal = 30;
		save.SetWeaponTakedowns(new Dictionary<string, int> { { "Rubber Band", 4 } });
		var band = Resources.Load<PlayerItem>("Items/RubberBand");
		save.EquipItem(band);
		Run("press Submit");
		Run("wait 1");
		Run("touch began");
		Run("wait 1");
		StatsManager stats = StatsManager.instance;
		stats.AddTakeDown(Runner.gameObject);

		var props = new Dictionary<Property, int> {
			{ Prop<GameDistanceProp>(), stats.DistanceTraveled },
			{ Prop<TotalDistanceProp>(), 700 },
			{ Prop<GameTakedownsProp>(), 1 },
			{ Prop<TotalTakedownsProp>(), 30 },
			{ Prop<GameTakedownsByWeaponProp>(band), 1 },
			{ Prop<TotalTakedownsByWeaponProp>(band), 5 },
		};
		// Keeps the run's distance between 1 and 20 after about a second of running.
		Assert.InRange(stats.DistanceTraveled, 1, 20);
		foreach (KeyValuePair<Property, int> prop in props) {
			Set(prop.Key, "achievedCount", prop.Value);
			Assert.True(prop.Key.CheckAchieved(), prop.Key.GetType().Name);
			Set(prop.Key, "achievedCount", prop.Value + 1);
			Assert.False(prop.Key.CheckAchieved(), prop.Key.GetType().Name);
		}
		// A by-weapon total property built without an item is not met.
		Assert.False(Prop<TotalTakedownsByWeaponProp>().CheckAchieved());
	}
}
