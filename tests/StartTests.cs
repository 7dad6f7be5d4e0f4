/*
 * Tests startup from the Brand scene into a paused Office, that reloading the Office keeps one of
 * each manager, and the defaults of stored settings.
 */
using UnityEngine;
using Xunit;

/// <summary>J1: the game starts through the Brand splash into the Office with its managers.</summary>
public class StartTests : GameTest {
	[Fact]
	public void BrandLoadsTheOfficeWithEachManagerOnceAndPaused() {
		EngineHost.LoadScene(0);
		Assert.Equal("Brand", Application.loadedLevelName);
		StartGame();
		Assert.Equal("Office", Application.loadedLevelName);
		Assert.True(GameManager.Pause);

		// Loading the Office again still leaves a single instance of each manager and the game
		// paused.
		GameManager.instance.LoadLevel(Scene.Office);
		EngineHost.Frames(5);
		Assert.Equal("Office", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		Assert.Single(Object.FindObjectsOfType<StatsManager>());
		Assert.Single(Object.FindObjectsOfType<InventoryManager>());
		Assert.Single(Object.FindObjectsOfType<StoreManager>());
		Assert.Single(Object.FindObjectsOfType<RecordingManager>());
		Assert.True(GameManager.Pause);
	}

	[Fact]
	public void StoredSettingsFallBackToTheirDefaults() {
		Assert.Equal(ControlScheme.Drag, GameManager.ControlScheme);
		// A stored ControlScheme of Joystick still reads as Drag, while a value set through the
		// property reads back as set.
		PlayerPrefs.SetString("ControlScheme", "Joystick");
		Assert.Equal(ControlScheme.Drag, GameManager.ControlScheme);
		GameManager.ControlScheme = ControlScheme.Buttons;
		Assert.Equal(ControlScheme.Buttons, GameManager.ControlScheme);
		Assert.True(GameManager.ShowHelp);
		Assert.True(GameManager.ShowTutorial);
	}
}
