/*
 * End-to-end tests that feed scripted input through Run and check scene objects, UI text, balances
 * and saved stats. Their static helpers are shared with other test classes through using static.
 * RunIntoCoWorker is how those tests reach a co-worker hit: it starts a run, touches, then steps
 * frames until the continue modal appears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J3: a run from the start panel through the rooms to a co-worker, the continue modal and game over.</summary>
public class J3RunTests : GameTest {
	/// <summary>
	/// Looked up on each access, so it follows a reloaded player. With no tagged object, the
	/// .transform access throws.
	/// </summary>
	internal static Transform Runner { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
	internal static bool Shown(string path) { return EngineHost.Find("Canvas/" + path) != null; }
	internal static string Text(string path) { return EngineHost.Find("Canvas/" + path).GetComponent<Text>().text; }

	/// <summary>Runs frames while the condition holds, at most the given seconds.</summary>
	internal static void While(System.Func<bool> condition, float seconds = 10f) {
		// Time.unscaledDeltaTime keeps the budget in frame time whatever Time.timeScale is. The
		// loop exits early once the condition is false.
		for (float t = 0; t < seconds && condition(); t += Time.unscaledDeltaTime) Run("frames 1");
	}

	/// <summary>Starts a run and runs straight into the first room's co-worker.</summary>
	internal static void RunIntoCoWorker() {
		Run("press Submit");
		Run("wait 1");
		Run("touch began");
		// Waits up to the default 10 seconds. If the modal never appears, the caller's later
		// asserts fail rather than this line.
		While(() => !Shown("continueModal"));
	}

	[Fact]
	public void ARunGoesThroughTheRoomsToACoWorkerAndEndsInGameOverWithItsPay() {
		Returning();
		Assert.Contains(Text("startPanel/tipText"), Utils.GetScript(Resources.Load<TextAsset>("Scripts/Tips")));
		Run("press Submit");
		Run("wait 1");
		Assert.True(GameManager.InGame && !GameManager.Pause && Shown("hudPanel") && !Shown("startPanel"));
		Assert.Equal(0f, Runner.position.x);

		Run("hold Vertical 1");
		Run("wait 0.6");
		Run("hold Vertical 0");
		Assert.InRange(Runner.position.y, 3.2f, 4f);
		NPC first = Object.FindObjectsOfType<NPC>().OrderBy(n => n.Location.x).First();
		// Checks that the co-worker's Location is not simply its parent's position.
		Assert.NotEqual(first.transform.parent.position, first.Location);
		string[] signs = Utils.GetScript(Resources.Load<TextAsset>("Scripts/Room Signs"));
		Run("wait 17");
		Assert.Equal(2, StatsManager.instance.Level);
		Assert.Equal(StatsManager.instance.DistanceTraveled.ToString("n0"), Text("hudPanel/TraveledStat"));
		// Unity's overloaded == makes a destroyed object compare equal to null, so this shows the
		// first room's co-worker was removed.
		Assert.True(first == null);
		Transform[] rooms = EngineHost.Find("Rooms").transform.Cast<Transform>().ToArray();
		Assert.InRange(rooms.Length, 2, 3);
		// Each room must lie from 36 behind to 24 ahead of the runner; for example, a runner at
		// 100 allows x from 64 to 124.
		Assert.All(rooms, r => Assert.InRange(r.position.x, Runner.position.x - 36, Runner.position.x + 24));
		Assert.All(rooms, r => Assert.NotNull(r.GetComponentInChildren<NPC>()));
		Assert.All(rooms, r => Assert.NotNull(r.GetComponentInChildren<Extras>()));
		Assert.All(rooms, r => Assert.Contains(r.GetComponentInChildren<Text>().text, signs));

		Run("hold Vertical -1");
		While(() => Runner.position.y > 0.1f);
		Run("hold Vertical 0");
		While(() => !Shown("continueModal"));
		Assert.True(GameManager.Pause);
		// Integer pay with the remainder dropped: a distance of 130 gives 130 * 40 / 2000 = 2.
		int distance = StatsManager.instance.DistanceTraveled, pay = distance * 40 / 2000;
		Run("click Canvas/continueModal/cancelButton");
		Run("wait 2");
		Assert.True(Shown("gameOverPanel") && GameManager.Pause);
		Assert.Equal(distance.ToString("n0"), Text("gameOverPanel/distance"));
		Assert.Equal("Pay Day! You earned " + pay + " Greenbacks!", Text("gameOverPanel/payDayMessage"));
		Assert.Equal(pay, Soomla.Store.StoreInventory.GetItemBalance("currency_greenbacks"));
		StatsManager.instance.LoadSave();
		Assert.Equal(distance, StatsManager.instance.SaveData.DistanceBest);
		Assert.Equal(1, StatsManager.instance.SaveData.TotalRuns);
	}

	[Fact]
	public void TheStartPanelsStoreButtonLoadsTheStore() {
		Returning();
		Run("click Canvas/startPanel/storeButton");
		Run("frames 3");
		Assert.Equal("Store", Application.loadedLevelName);
	}
}
