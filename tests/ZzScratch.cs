using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzScratch : GameTest {
	readonly ITestOutputHelper o;
	public ZzScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Explore() {
		StartGame();
		StatsManager.instance.SaveData.Reward(1);
		TutorialEvents.TutorialEnd();
		EngineHost.Frames(5);
		o.WriteLine(Run("screen"));
		Run("press Submit"); Run("wait 1");
		Run("touch began"); Run("wait 0.5");
		var p = GameObject.FindGameObjectWithTag("Player");
		o.WriteLine("player " + p.transform.position + " " + Run("screen"));
		for (int i = 0; i < 300 && EngineHost.Find("Canvas/continueModal") == null; i++) Run("frames 1");
		o.WriteLine("player " + p.transform.position);
		foreach (Transform r in EngineHost.Find("Rooms").transform) { o.WriteLine("room " + r.name + " " + r.position); foreach (Transform sp in r.Find("Spawnpoints")) foreach (Transform c in sp) o.WriteLine("   " + sp.name + " > " + c.name + " " + c.position); }
		foreach (var l in UnityEngine.Debug.Lines.Where(l=>!l.Contains("   at")).Take(60)) o.WriteLine("LOG " + l);
		foreach (var n in UnityEngine.Object.FindObjectsOfType<NPC>()) o.WriteLine("npc " + n.transform.position + " " + n.transform.parent.parent.parent.name);
		o.WriteLine(Run("screen"));
		Run("wait 1.2");
		o.WriteLine(Run("click Canvas/continueModal/cancelButton"));
		Run("wait 1.5");
		o.WriteLine(Run("screen"));
		foreach (var l in UnityEngine.Debug.Lines.Where(l => l.Contains("xception") || l.Contains("rror"))) o.WriteLine(l);
	}
}
