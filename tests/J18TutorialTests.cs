/*
 * Walks a fresh game through the tutorial. It reads each step's intro from the TutorialScript
 * assets, presses next, and plays the in-run steps with Chase, which steers by holding Vertical
 * toward the nearest target ahead. The main test checks each step's grants, counters and
 * GameAnalytics design events, and that finishing saves TutorialComplete. The others check a
 * missed target, the TakeDown ammo left after firing the default ammo, and that repeating from
 * settings begins at Character and restarts there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static J3RunTests;

/// <summary>J18: the tutorial a new player (or a repeat) gets instead of the start panel.</summary>
public class J18TutorialTests : GameTest {
	const string Modal = "tutorialPanel/modalPanel/";

	/// <summary>
	/// Single throws unless exactly one script has the step, so a missing or duplicated script
	/// fails the test here.
	/// </summary>
	static string Intro(TutorialStep step) { return Resources.LoadAll<TutorialScript>("Tutorial/Scripts/").Single(s => s.Step == step).Intro; }
	/// <summary>Whether the step's intro shows.</summary>
	static bool At(TutorialStep step) { return Shown(Modal + "modalSpeechBubble") && Text(Modal + "modalSpeechBubble") == Intro(step); }
	static void Next() {
		Run("click Canvas/" + Modal + "nextButton");
		Run("frames 1");
	}
	/// <summary>Moves on to the step as the reward, character and equip screens do when done.</summary>
	static void To(TutorialStep step) { while (!At(step)) TutorialEvents.NextStep(); }
	static int Logged(string line) { return Debug.Lines.Count(l => l == "GameAnalytics: design " + line); }

	/// <summary>Runs on, steering onto the line of the nearest target ahead (a target point, a pickup, a
	/// co-worker still up) and firing when the arrow shows, until the next step's intro shows.</summary>
	static void Chase() {
		Run("touch began");
		// The loop is bounded at 3000 frames and ends as soon as the modal shows the next intro.
		for (int i = 0; i < 3000 && !Shown(Modal); i++) {
			// While the fire arrow shows, the game is paused, so the loop fires instead of
			// steering or stepping a frame.
			if (Shown("tutorialPanel/fireArrow")) {
				Assert.True(GameManager.Pause);
				Run("press Fire1");
				continue;
			}
			float x = Runner.position.x;
			// Only targets more than 0.5 ahead of the runner count, so one being passed is not
			// chased; the nearest by x wins.
			Transform aim = Object.FindObjectsOfType<MovementTarget>().Select(t => t.transform)
				.Concat(Object.FindObjectsOfType<Pickup>().Where(p => p.Package != null).Select(p => p.transform))
				.Concat(Object.FindObjectsOfType<NPC>().Where(n => !n.Dead).Select(n => n.transform))
				.Where(t => t.position.x > x + 0.5f).OrderBy(t => t.position.x).FirstOrDefault();
			float dy = aim == null ? 0 : aim.position.y - Runner.position.y;
			// The runner steers only when the gap is 0.25 or more: dy -0.6 holds -1, and dy 0.1
			// holds 0.
			Run("hold Vertical " + (Mathf.Abs(dy) < 0.25f ? 0 : Mathf.Sign(dy)));
			Run("frames 1");
		}
		// Releases the axis so the held direction does not carry into the next step.
		Run("hold Vertical 0");
	}

	[Fact]
	public void ANewPlayerIsTakenThroughEveryStepThenPlays() {
		StartGame();
		Assert.True(At(TutorialStep.Reward) && GameManager.Pause && !Shown("startPanel") && !Shown("hudPanel"));
		Next();
		Run("wait 1");
		Run("click Canvas/rewardPanel/closeButton");
		Assert.Equal(50, Soomla.Store.StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.True(At(TutorialStep.Character) && !Shown("rewardPanel"));
		Next();
		Run("click Canvas/characterPanel/doneButton");

		Assert.True(At(TutorialStep.Movement));
		Next();
		Assert.True(Shown("hudPanel") && !GameManager.Pause);
		Assert.Equal("3", Text("tutorialPanel/targetParent/targetCount"));
		Chase();
		// Each of the three targets hit logs one design event and counts the display down, from 3
		// to 0.
		Assert.Equal(3, Logged("Tutorial:Movement:hit"));
		Assert.Equal("0", Text("tutorialPanel/targetParent/targetCount"));

		Assert.True(At(TutorialStep.Item));
		Next();
		Chase();
		PlayerItem band = InventoryManager.instance.GetItemByProductId("unlock_rubberband_id");
		Assert.Contains(band, InventoryManager.instance.InventoryItems);
		Assert.True(At(TutorialStep.Equip));
		Next();
		Run("click Canvas/equipItemModal/equipButton");
		Assert.Equal(band, InventoryManager.instance.GetEquippedItem(ItemType.Shoot));

		Assert.True(At(TutorialStep.Ammo));
		Next();
		Assert.Equal("5", Text("tutorialPanel/targetParent/targetCount"));
		Chase();
		// The Ammo step's five pickups leave the band with at least 15 ammo.
		Assert.True(InventoryManager.instance.GetItemAmmo(band) >= 15);

		Assert.True(At(TutorialStep.TakeDown));
		Next();
		Chase();
		Assert.Equal(2, Logged("Tutorial:TakeDown:hit"));

		Assert.True(At(TutorialStep.End) && Shown(Modal + "restartButton"));
		Assert.Equal("play", EngineHost.Find("Canvas/" + Modal + "nextButton/nextIcon").GetComponent<Image>().sprite.name);
		Next();
		Run("frames 5");
		Assert.True(Shown("startPanel") && !Shown("tutorialPanel") && !GameManager.InTutorial);
		// Reloading the save shows that TutorialComplete was written, not just set in memory.
		StatsManager.instance.LoadSave();
		Assert.True(StatsManager.instance.SaveData.TutorialComplete);
	}

	[Fact]
	public void APassedTargetCountsAsAMiss() {
		StartGame();
		To(TutorialStep.Movement);
		Next();
		Run("touch began");
		MovementTarget first = Object.FindObjectOfType<MovementTarget>();
		// Waits until the first target is destroyed, since a destroyed object compares equal to
		// null.
		While(() => first != null);
		Assert.Equal(1, Logged("Tutorial:Movement:miss"));
		// The miss leaves the count at 3, and another target is present two frames later.
		Assert.Equal("3", Text("tutorialPanel/targetParent/targetCount"));
		Run("frames 2");
		Assert.NotNull(Object.FindObjectOfType<MovementTarget>());
	}

	[Fact]
	public void OutOfAmmoInTakeDownTheAmmoRefills() {
		StartGame();
		PlayerItem band = InventoryManager.instance.GetItemByProductId("unlock_rubberband_id");
		InventoryEvents.EquipItem(band);
		To(TutorialStep.TakeDown);
		Next();
		for (int i = 0; i < band.ammoDefault; i++) {
			Run("press Fire1");
			Run("wait 0.5");
		}
		// After ammoDefault shots, one round is left in the inventory and on the HUD, not none.
		Assert.Equal(1, InventoryManager.instance.GetItemAmmo(band));
		Assert.Equal("1", Text("hudPanel/shootButton/button/ammoCount"));
	}

	[Fact]
	public void RepeatFromSettingsRunsItAgainAndRestartStartsItOver() {
		Returning();
		Run("click Canvas/startPanel/settingsOpenButton");
		Run("click Canvas/slidersPanel/displayPanel/Settings/RepeatTutorial/button");
		Assert.Equal("Are you sure you want to load the tutorial?", Text("confirmPanel/message"));
		Run("click Canvas/confirmPanel/confirmButton");
		Run("frames 5");
		Assert.True(At(TutorialStep.Character) && !Shown("startPanel"));

		To(TutorialStep.End);
		Run("click Canvas/" + Modal + "restartButton");
		Run("frames 5");
		Assert.True(At(TutorialStep.Character));
	}
}
