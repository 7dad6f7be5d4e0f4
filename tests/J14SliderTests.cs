/*
 * Drives the settings slider from the start panel. Opening it hides the start screen's talk
 * bubble, each tab puts its own grid under displayPanel and retitles it, and close brings the
 * bubble back. The other tests check that the settings grid, paused mid-run, switches
 * GameManager's control scheme, music and help flags. They also check that InvertControls set
 * before start puts the button parent first in the HUD layout.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Build;

/// <summary>J14: the settings slider's tabs, settings, stats and credits.</summary>
public class J14SliderTests : GameTest {
	/// <summary>
	/// Grids sit by name under displayPanel, and only the current tab's grid exists, as the null
	/// Settings lookup on the stats tab shows.
	/// </summary>
	const string Grids = "Canvas/slidersPanel/displayPanel/";

	[Fact]
	public void TabsShowTheirGridTitledByItsNameAndCloseShowsStart() {
		StartGame();
		StatsManager.instance.SaveData.DistanceBest = 400;
		// Best distance 400 and seven runs are set so the stats grid shows values that are not
		// zero.
		Returning(7);
		Run("click Canvas/startPanel/settingsOpenButton");
		Run("frames 41");
		Assert.False(J19StartTests.Start<RectTransform>("talkBubblePanel").gameObject.activeSelf);
		Assert.Contains("Canvas/slidersPanel/displayPanel/title \"SETTINGS\"", Run("screen"));

		Run("click Canvas/slidersPanel/buttonsPanel/statsButton");
		Run("frames 90");
		string screen = Run("screen");
		Assert.Contains("Canvas/slidersPanel/displayPanel/title \"STATS\"", screen);
		Assert.Null(EngineHost.Find(Grids + "Settings"));
		var rows = EngineHost.Find(Grids + "Stats").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
		// Rows read label then value in pairs: Total Games 7 comes from Returning(7) and Best
		// Distance 400 from the save.
		Assert.Equal(new[] { "Best Takedowns", "0", "Total Takedowns", "0", "Best Distance", "400", "Total Distance", "0", "Total Games", "7", "Achievements", "0" }, rows);

		Run("click Canvas/slidersPanel/buttonsPanel/creditsButton");
		Run("frames 90");
		Run("click " + Grids + "Credits/itemParent/creditItemPrefab(Clone)/linkButton");
		Assert.Contains("OpenURL: https://soom.la", Debug.Lines);
		// The last credit has no link, so its link button stays hidden.
		Assert.False(EngineHost.Find(Grids + "Credits").GetComponentsInChildren<CreditItemUI>().Last().transform.Find("linkButton").gameObject.activeSelf);

		Run("click Canvas/slidersPanel/buttonsPanel/settingsButton");
		Run("frames 10");
		Run("click Canvas/slidersPanel/buttonsPanel/closeButton");
		Assert.True(J19StartTests.Start<RectTransform>("talkBubblePanel").gameObject.activeSelf);
		Run("frames 90");
		Assert.DoesNotContain("Canvas/slidersPanel/displayPanel", Run("screen"));
	}

	[Fact]
	public void SettingsSwitchControlsMusicAndHelp() {
		Returning();
		Run("press Submit");
		Run("wait 1");
		// A second Submit one second into the run pauses it, and the settings grid is then clicked
		// without opening the slider.
		Run("press Submit");
		Assert.True(GameManager.Pause);
		Run("click " + Grids + "Settings/controlToggle");
		Assert.Equal(ControlScheme.Buttons, GameManager.ControlScheme);
		Assert.Contains("Settings/controlToggle/label \"Button Controls\"", Run("screen"));
		Run("press Submit");
		Assert.False(GameManager.Pause);
		Assert.True(Get<GameObject>(Object.FindObjectOfType<PlayerMovement>(), "buttonControls").activeSelf);

		AudioSource music = GameManager.instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Run("click " + Grids + "Settings/musicButton");
		Assert.True(GameManager.MuteMusic);
		Assert.False(music.isPlaying);
		Run("click " + Grids + "Settings/musicButton");
		Assert.True(music.isPlaying);

		Run("click " + Grids + "Settings/helpToggle");
		Assert.False(GameManager.ShowHelp);
	}

	[Fact]
	public void ControlLayoutFlipsWhenInvertControlsIsSet() {
		GameManager.InvertControls = true;
		StartGame();
		var layout = Get<GameObject>(UIManager.instance, "hudPanel").GetComponentInChildren<ControlLayout>(true);
		// With InvertControls set, buttonParent comes first among its siblings and
		// playerControlParent second.
		Assert.Equal(0, Get<RectTransform>(layout, "buttonParent").GetSiblingIndex());
		Assert.Equal(1, Get<RectTransform>(layout, "playerControlParent").GetSiblingIndex());
	}
}
