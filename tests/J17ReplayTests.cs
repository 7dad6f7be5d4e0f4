/*
 * Follows Everyplay through a run. Recording starts with the run, pauses with the game and while
 * the continue modal shows, and stops at game over, where the distance goes into its metadata. The
 * last screenshot becomes both the panel's thumbnail and its big view, and the upload button a
 * second later adds 25 greenbacks.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static J3RunTests;

/// <summary>J17: the run's replay recording, its thumbnail on game over, and the upload's reward.</summary>
public class J17ReplayTests : GameTest {
	[Fact]
	public void RecordingFollowsTheRunAndGameOverShowsItsThumbnailAndAnUploadPays() {
		Returning();
		Run("press Submit");
		Run("wait 1");
		Assert.True(Everyplay.IsRecording() && !Everyplay.IsPaused());
		Texture2D thumbnail = RecordingManager.GetLastScreenshot();
		Assert.NotNull(thumbnail);
		Run("press Submit");
		Assert.True(Everyplay.IsPaused());
		Run("press Submit");
		Assert.False(Everyplay.IsPaused());
		Run("touch began");
		While(() => !Shown("continueModal"));
		// The continue modal pauses recording as well as the pause key does.
		Assert.True(Everyplay.IsPaused());

		Run("click Canvas/continueModal/cancelButton");
		While(() => !Shown("gameOverPanel"), 2);
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(StatsManager.instance.DistanceTraveled, Everyplay.Metadata["distance"]);
		// Assert.Same checks that the panel shows the very texture taken during the run.
		Assert.Same(thumbnail, EngineHost.Find("Canvas/gameOverPanel/screenshot").GetComponent<Image>().sprite.texture);
		Run("click Canvas/gameOverPanel/screenshot");
		Assert.Same(thumbnail, EngineHost.Find("Canvas/bigScreenshotPanel/screenshot").GetComponent<Image>().sprite.texture);
		Run("click Canvas/bigScreenshotPanel/screenshot");
		Assert.False(Shown("bigScreenshotPanel"));

		Run("wait 1");
		int greenbacks = StoreInventory.GetItemBalance("currency_greenbacks");
		Run("click Canvas/gameOverPanel/everyplayButton");
		Assert.Equal(greenbacks + 25, StoreInventory.GetItemBalance("currency_greenbacks"));
	}
}
