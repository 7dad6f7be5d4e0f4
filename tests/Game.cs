using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, a fresh save folder and the registered scenes.</summary>
public abstract class GameTest : IDisposable {
	protected GameTest() {
		EngineHost.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cubicle-tests", Guid.NewGuid().ToString("N"));
		UnityEngine.Debug.Quiet = true;
		UnityEngine.Debug.Lines.Clear();
		Example.Scenes.Register();
		// A fresh game process starts outside a run and outside the tutorial.
		typeof(GameManager).GetProperty("InTutorial").SetValue(null, false);
		typeof(GameManager).GetProperty("InGame").SetValue(null, false);
	}

	public void Dispose() {
		EngineHost.Reset();
	}

	/// <summary>Loads the Brand scene and runs until the Office is loaded.</summary>
	internal static void StartGame() {
		EngineHost.LoadScene(0);
		for (int i = 0; i < 300 && Application.loadedLevelName != "Office"; i++) EngineHost.Frames(1);
		EngineHost.Frames(2);
	}

	/// <summary>A player back after the tutorial who has had today's reward, after this many runs: the Office
	/// shows the start panel. Starts the game when it is not running.</summary>
	internal static void Returning(int runs = 0) {
		if (StatsManager.instance == null) StartGame();
		SaveData save = StatsManager.instance.SaveData;
		save.Reward(save.GetRewardDay());
		save.TotalRuns = runs;
		TutorialEvents.TutorialEnd();
		EngineHost.Frames(5);
	}

	internal static string Run(string command) { return Example.Commands.Run(command); }
}
