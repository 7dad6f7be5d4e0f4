/*
 * Tests the pause panel, reached from the HUD or by Submit, and that restarting a run needs
 * confirmation.
 */
using UnityEngine;
using Xunit;
using static J3RunTests;

/// <summary>J6: pausing and resuming a run, and restarting it only once confirmed.</summary>
public class J6PauseTests : GameTest {
	[Fact]
	public void PauseAndResumeByButtonAndBySubmit() {
		Returning();
		Run("press Submit");
		Run("wait 1");
		Run("click Canvas/hudPanel/pauseButton");
		Assert.True(GameManager.Pause && Shown("pausePanel") && !Shown("hudPanel"));
		Run("click Canvas/pausePanel/resumeButton");
		Assert.True(!GameManager.Pause && !Shown("pausePanel") && Shown("hudPanel"));
		// During a run, Submit opens the pause panel and a second Submit resumes.
		Run("press Submit");
		Assert.True(GameManager.Pause && Shown("pausePanel"));
		Run("press Submit");
		Assert.True(!GameManager.Pause && Shown("hudPanel"));
	}

	[Fact]
	public void RestartReloadsTheOfficeOnlyOnceConfirmed() {
		Returning();
		Run("press Submit");
		Run("wait 1");
		Transform player = Runner;
		Run("click Canvas/hudPanel/pauseButton");
		Run("click Canvas/pausePanel/restartButton");
		Assert.Equal("Are you sure you want to restart the current game?", Text("confirmPanel/message"));
		Run("click Canvas/confirmPanel/cancelButton");
		Run("frames 5");
		// The player still compares non-null, so cancelling left the scene in place and the game
		// paused.
		Assert.True(!Shown("confirmPanel") && player != null && GameManager.Pause);
		Run("click Canvas/pausePanel/restartButton");
		Run("click Canvas/confirmPanel/confirmButton");
		Run("frames 5");
		// Unity's null comparison shows the old player was destroyed by the reload, which returns
		// to the start panel out of game.
		Assert.True(player == null && Shown("startPanel") && !GameManager.InGame);
	}
}
