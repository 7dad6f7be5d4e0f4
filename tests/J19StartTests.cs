/*
 * Reads the start screen's private fields through Start. It checks that the next and previous tip
 * buttons cycle through every line of the tip script and wrap back to the first tip. It also
 * checks that the equip button, its arrow and the equip thought show only once the save holds an
 * item.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Build;

/// <summary>J19: the start screen's tips, thought and equip button.</summary>
public class J19StartTests : GameTest {
	/// <summary>The start screen's object in that field.</summary>
	internal static T Start<T>(string field) { return Get<T>(Object.FindObjectOfType<StartModal>(), field); }

	[Fact]
	public void TipsWrapBothWays() {
		Returning();
		string[] tips = Utils.GetScript(Start<TextAsset>("tipScript"));
		string first = Start<Text>("tipText").text;
		var seen = tips.Select(t => { Run("click Canvas/startPanel/nextTipButton"); return Start<Text>("tipText").text; }).ToList();
		Assert.Equal(tips.OrderBy(t => t), seen.OrderBy(t => t));
		// One click per tip brings the first tip back last, so next wraps around; as many previous
		// clicks return to it too.
		Assert.Equal(first, seen.Last());
		foreach (string tip in tips) Run("click Canvas/startPanel/prevTipButton");
		Assert.Equal(first, Start<Text>("tipText").text);
	}

	[Fact]
	public void EquipButtonAndHintShowOnlyWithItemsOwned() {
		Returning(10);
		Assert.False(Start<Button>("equipButton").gameObject.activeSelf);
		Assert.False(Start<GameObject>("equipArrow").activeSelf);

		StatsManager.instance.SaveData.AddItem(InventoryManager.instance.AllItems[0]);
		Returning(10);
		Assert.True(Start<Button>("equipButton").gameObject.activeSelf);
		Assert.True(Start<GameObject>("equipArrow").activeSelf);
		Assert.Equal("Don't forget you can change and buy new items on the Equip screen.", Start<Text>("thoughtText").text);
	}
}
