using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static J3RunTests;

/// <summary>J4: the equipped items in a run: fired by key, taking co-workers down, refilled by pickups.</summary>
public class J4ItemTests : GameTest {
	/// <summary>Buys the goods as the store does, each unlocking its item (the first of a type is equipped).</summary>
	internal static void Own(params string[] products) {
		foreach (string product in products) StoreInventory.GiveItem(product, 1);
	}

	internal static void StartRun() {
		Run("press Submit");
		Run("wait 1");
	}

	/// <summary>Holds the Vertical axis up or down until the runner reaches that height.</summary>
	static void Steer(float y) {
		float way = Mathf.Sign(y - Runner.position.y);
		Run("hold Vertical " + way);
		While(() => (y - Runner.position.y) * way > 0);
		Run("hold Vertical 0");
	}

	static NPC FirstCoWorker { get { return Object.FindObjectsOfType<NPC>().OrderBy(n => n.Location.x).First(); } }
	static string Ammo { get { return Text("hudPanel/shootButton/button/ammoCount"); } }

	[Fact]
	public void AShotTakesDownTheCoWorkerItHitsAndFiringStopsWithTheAmmo() {
		Returning();
		Own("unlock_rubberband_id");
		StartRun();
		Run("touch began");
		Assert.Equal("10", Ammo);
		NPC coWorker = FirstCoWorker;
		Run("press Fire1");
		Assert.Equal("9", Ammo);
		While(() => !coWorker.Dead, 2f);
		Assert.True(coWorker.Dead && !Shown("continueModal"));
		Assert.Equal(1, StatsManager.instance.TakeDownCount);
		Assert.Equal(1, StatsManager.instance.GetWeaponTakedowns("Rubber Band"));

		Steer(3.6f);
		for (int i = 0; i < 9; i++) {
			Run("wait 0.55");
			Run("press Fire1");
		}
		Assert.Equal("0", Ammo);
		Run("wait 1.1");
		Run("press Fire1");
		Assert.Empty(Object.FindObjectsOfType<Shot>());
		Assert.Equal("0", Ammo);
	}

	[Fact]
	public void AnAmmoPickupRefillsTheEquippedItemTwiceAsMuchWithDoubleAmmo() {
		Returning();
		Own("unlock_rubberband_id", "double_ammo_id");
		StartRun();
		Pickup pickup = Object.FindObjectsOfType<Pickup>().Single(p => p.transform.position == new Vector3(4f, 2f, 0f));
		Steer(2f);
		While(() => Ammo == "10", 1f);
		Assert.Equal((10 + 2 * pickup.Package.ammoCount).ToString(), Ammo);
		Assert.Equal("Rubber Band", pickup.Package.item.itemName);
	}

	[Fact]
	public void ANewlyUnlockedItemDropsOnceAndPickedUpOpensTheEquipScreen() {
		Returning();
		StartRun();
		// Above the co-workers' line to past the second one, then down to the third room's New Equip point (42, -2).
		Steer(3.6f);
		While(() => Runner.position.x < 36f);
		Steer(-2f);
		While(() => !Shown("equipItemModal"), 2f);
		Assert.True(GameManager.Pause);
		Assert.Equal("Rubber Band", Text("equipItemModal/pickupName"));
		Run("click Canvas/equipItemModal/equipButton");
		Assert.True(!GameManager.Pause && Shown("hudPanel"));
		Assert.Equal("10", Ammo);

		// Rooms set up after it was found (the fifth's New Equip point at 90) no longer drop it.
		Steer(3.6f);
		While(() => Runner.position.x < 75f);
		Assert.Contains(Object.FindObjectsOfType<Room>(), r => r.transform.position.x == 96f);
		Assert.DoesNotContain(Object.FindObjectsOfType<Pickup>(), p => p.transform.parent.CompareTag("New Equip Spawnpoint") && p.transform.position.x > 80f);
	}

	[Fact]
	public void CoffeeBoostsThePlayerWhoTakesACoWorkerDownByTouch() {
		Returning();
		Own("unlock_coffee_id");
		StartRun();
		Run("touch began");
		NPC coWorker = FirstCoWorker;
		Rigidbody2D player = Runner.GetComponent<Rigidbody2D>();
		Run("press Fire1");
		Run("frames 2");
		Assert.Equal(9f, player.velocity.x, 3);
		While(() => !coWorker.Dead, 2f);
		Assert.True(coWorker.Dead && !Shown("continueModal"));
		Assert.Equal(1, StatsManager.instance.GetWeaponTakedowns("Coffee"));
		Run("wait 2");
		Assert.Equal(6f, player.velocity.x, 3);
		Assert.Equal("Player", player.tag);
	}

	[Fact]
	public void DoctorsNoteTakesTheFirstHitOfARun() {
		Returning();
		Own("doctors_note_id");
		// The first room's co-worker (at 6 to 10) is shrugged off; the second room's ends the run.
		RunIntoCoWorker();
		Assert.InRange(Runner.position.x, 20f, 40f);
	}
}
