/*
 * Tests the continue modal after a co-worker hit: with 100 greenbacks, continuing resumes the run;
 * without them, the countdown ends in game over.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;
using static J3RunTests;

/// <summary>J5: after a co-worker's touch, continuing costs 100 greenbacks; without them, the count ends the run.</summary>
public class J5ContinueTests : GameTest {
	[Fact]
	public void ContinuingTakes100GreenbacksAndTheRunGoesOnSafeForAMoment() {
		Returning();
		StoreInventory.GiveItem("currency_greenbacks", 100);
		RunIntoCoWorker();
		float x = Runner.position.x;
		Run("wait 1.1");
		Run("click Canvas/continueModal/continueButton");
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_greenbacks"));
		Assert.True(!Shown("continueModal") && Shown("hudPanel") && GameManager.InGame && !GameManager.Pause);
		Run("wait 1");
		// About a second after continuing, the runner's collider is off and it has moved more than
		// 5 units; 1.1 s later the collider is back on.
		Assert.False(Runner.GetComponent<BoxCollider2D>().enabled);
		Assert.True(Runner.position.x > x + 5);
		Run("wait 1.1");
		Assert.True(Runner.GetComponent<BoxCollider2D>().enabled);
		Assert.False(Shown("continueModal"));
	}

	[Fact]
	public void WithoutGreenbacksContinueIsRefusedAndTheCountEndsTheRun() {
		Returning();
		RunIntoCoWorker();
		Run("wait 1.1");
		Assert.Equal("4", Text("continueModal/countdownDisplay"));
		Run("click Canvas/continueModal/continueButton");
		Assert.True(Shown("continueModal") && GameManager.Pause);
		// After 4.5 s there is still no game over; up to 3 more seconds are then allowed for the
		// panel to appear.
		Run("wait 4.5");
		Assert.False(Shown("gameOverPanel"));
		While(() => !Shown("gameOverPanel"), 3);
		Assert.True(Shown("gameOverPanel") && !Shown("continueModal"));
	}
}
