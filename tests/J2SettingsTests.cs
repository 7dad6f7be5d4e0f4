/*
 * Checks that settings served by the web service replace code defaults, and that unparsable values
 * or a missing service leave the defaults. It checks that a game over's run count, weapon and
 * reward survive a fresh engine, and that an unreadable save starts over into the tutorial. It
 * also traces the daily reward day sequence and how the asset loader fills a subclass's private
 * fields and item reference.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J2: remote settings from the web service, and the data and save they rest on.</summary>
public class J2SettingsTests : GameTest {
	[Fact]
	public void ServedSettingsOverrideDefaultsAndBadValuesFallBack() {
		WebServiceFixture.Service("{\"settings\":[{\"name\":\"ad_watch_reward\",\"value\":\"75\"},"
			+ "{\"name\":\"coffee_speed_multiplier\",\"value\":\"fast\"},{\"name\":\"rare_pickup_chance\",\"value\":\"12.5\"}]}");
		StartGame();
		Assert.Equal(75, StatsManager.GetSetting("ad_watch_reward", 50));
		// "fast" does not parse as a float, so the default 1.5 comes back.
		Assert.Equal(1.5f, StatsManager.GetSetting("coffee_speed_multiplier", 1.5f));
		// 12.5 read with an int default gives the default 10, not a rounded 12.
		Assert.Equal(10, StatsManager.GetSetting("rare_pickup_chance", 10));
		// A name the served settings do not list returns its default.
		Assert.Equal(100, StatsManager.GetSetting("reward_email_signup", 100));
	}

	[Fact]
	public void WithoutTheServiceTheDefaultsStand() {
		WebServiceFixture.Stop();
		StartGame();
		Assert.Equal(50, StatsManager.GetSetting("ad_watch_reward", 50));
		Assert.Equal("Office", Application.loadedLevelName);
	}

	[Fact]
	public void WhatAGameOverRecordsSurvivesAFreshLoad() {
		StartGame();
		StatsManager stats = StatsManager.instance;
		PlayerItem band = InventoryManager.instance.AllItems.First(i => i.itemName == "Rubber Band");
		stats.SaveData.EquipItem(band);
		stats.SaveData.Reward(3);
		GameEvents.GameLive();
		GameEvents.GameOver();

		// Resetting the engine and registering the scenes again stands for a new launch that reads
		// only the save.
		EngineHost.Reset();
		Example.Scenes.Register();
		StartGame();
		Assert.NotSame(stats, StatsManager.instance);
		Assert.Equal(1, StatsManager.instance.TotalRuns);
		Assert.Equal("Rubber Band", StatsManager.instance.GetEquippedItem(ItemType.Shoot));
		Assert.Contains("Rubber Band", StatsManager.instance.WeaponsCollected);
		Assert.False(StatsManager.instance.SaveData.RewardEarned());
	}

	[Fact]
	public void AnUnreadableSaveStartsAfresh() {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Application.persistentDataPath + "/CubicleRun.dat", "not a save");
		StartGame();
		Assert.Equal(0, StatsManager.instance.TotalRuns);
		Assert.Contains("Canvas/tutorialPanel", Run("screen"));
	}

	[Fact]
	public void TheDailyRewardGoesOnFromYesterdaysClaimOnly() {
		var save = new SaveData();
		// New save gives day 1; claimed today is not due; claimed yesterday after day 3 gives day
		// 4; after day 7 it wraps to 1; a two-day gap starts over at day 1.
		Assert.Equal(1, save.GetRewardDay());
		Assert.True(save.RewardEarned());
		save.Reward(3);
		Assert.False(save.RewardEarned());
		save.RewardDate = DateTime.Today.AddDays(-1);
		Assert.True(save.RewardEarned());
		Assert.Equal(4, save.GetRewardDay());
		save.RewardDay = 7;
		Assert.Equal(1, save.GetRewardDay());
		save.RewardDay = 3;
		save.RewardDate = DateTime.Today.AddDays(-2);
		Assert.Equal(1, save.GetRewardDay());
	}

	[Fact]
	public void TheLoaderReadsASubclassAssetWithPrivateFieldsAndAReference() {
		AchievementCR asset = Resources.LoadAll<AchievementCR>("Achievements/").First(a => a.name == "RubberBandTakedowns");
		Assert.IsType<TakedownsAchievement>(asset);
		Assert.Equal(25, Example.Build.Get<int>(asset, "takedowns"));
		Assert.False(Example.Build.Get<bool>(asset, "game"));
		Assert.Same(Resources.Load<PlayerItem>("Items/RubberBand"), Example.Build.Get<PlayerItem>(asset, "item"));
		Assert.Equal(ItemType.Shoot, Example.Build.Get<PlayerItem>(asset, "item").type);
	}
}
