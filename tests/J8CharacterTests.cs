/*
 * Tests the character editor opened from the start panel. Rows are found by their text or item ID
 * and clicked by calling their IPointerClickHandler components directly. The modal's working build
 * is read through Get from its characterBuild field. Done saves into StatsManager's
 * CharacterBuild, cancel leaves it unchanged, and the saved build reaches the player's sprite
 * layers after a restart.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Example.Build;

/// <summary>J8: the character editor from the start screen, the build it saves and the player wearing it.</summary>
public class J8CharacterTests : GameTest {
	const string Panel = "Canvas/characterPanel/";

	static SavedBuild Saved { get { return StatsManager.instance.CharacterBuild; } }
	/// <summary>
	/// Read afresh on each access from the CharacterModal found in the scene.
	/// </summary>
	static Dictionary<CharacterType, CharacterItem> Build { get { return Get<Dictionary<CharacterType, CharacterItem>>(Object.FindObjectOfType<CharacterModal>(), "characterBuild"); } }

	/// <summary>Opens the editor from the start screen.</summary>
	static void Open() {
		Run("click Canvas/startPanel/characterButton");
		Run("frames 2");
	}

	/// <summary>The live rows under a grid (rows are copies of one prefab, so a path can't tell them apart).</summary>
	static IEnumerable<Transform> Rows(string grid) {
		// One frame runs before listing, so the children reflect the grid after the last click.
		Run("frames 1");
		return EngineHost.Find(Panel + grid).transform.Cast<Transform>();
	}

	static void Click(Component target) {
		// Every click handler on the object is called with a fresh PointerEventData, so no raycast
		// is involved.
		foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
	}

	/// <summary>Opens the category and clicks the item's row.</summary>
	static void Choose(string category, string id) {
		// First throws if no row matches, so a wrong category or ID fails here.
		Click(Rows("typeLoadParent").First(r => r.Find("name").GetComponent<Text>().text == category));
		Click(Rows("OptionsGrid/itemParent").First(r => Get<CharacterItem>(r.GetComponent<CharacterItemDisplay>(), "item").ID == id));
	}

	/// <summary>
	/// Returns null when the build has no entry for the type.
	/// </summary>
	static string Worn(CharacterType type) { return Build.ContainsKey(type) ? Build[type].ID : null; }

	[Fact]
	public void ABodySwitchesSexAndBuildADressClearsTopAndBottomAndATopNeedsABottom() {
		Returning();
		Open();
		Choose("Body", "male_body");
		// Ordered by CharacterType key, the male body brings its five default parts; the female
		// body replaces them with four, a dress in place of top and bottom.
		Assert.Equal(new[] { "male_body", "male_hair_short_white", "male_feet_loafers_black", "male_bottom_khakis_white", "male_top_polo_white" },
			Build.OrderBy(p => p.Key).Select(p => p.Value.ID));
		Choose("Body", "female_body");
		Assert.Equal(new[] { "female_body", "female_hair_bob_white", "female_feet_flats_black", "female_dress_work_white" },
			Build.OrderBy(p => p.Key).Select(p => p.Value.ID));

		// The tank top is unlocked but no female bottom is, so choosing it raises Cannot Equip!
		// and no top is worn.
		Saved.UnlockItem(Saved.GetItemById("female_top_tank_white"));
		Choose("Top", "female_top_tank_white");
		Assert.Contains("Canvas/errorPanel/errorPrefab(Clone) \"Cannot Equip!\"", Run("screen"));
		Assert.Null(Worn(CharacterType.Top));
		// Picking the last colour row and pressing Done closes the panel and saves the female body
		// as the default.
		Click(Rows("CustomizeColor/itemParent").Last());
		Run("click " + Panel + "doneButton");
		Assert.Null(EngineHost.Find("Canvas/characterPanel"));
		Assert.Equal("female_body", Saved.GetDefault()[CharacterType.Body].ID);
		Open();

		Saved.UnlockItem(Saved.GetItemById("female_bottom_pants_white"));
		// With pants unlocked, the top is accepted, the pants are added as the bottom and the
		// dress is dropped.
		Choose("Top", "female_top_tank_white");
		Assert.Equal("female_top_tank_white", Worn(CharacterType.Top));
		Assert.Equal("female_bottom_pants_white", Worn(CharacterType.Bottom));
		Assert.Null(Worn(CharacterType.Dress));

		Choose("Dress", "female_dress_work_white");
		Assert.Null(Worn(CharacterType.Top));
		Assert.Null(Worn(CharacterType.Bottom));
		Assert.Equal("female_dress_work_white", Worn(CharacterType.Dress));
	}

	[Fact]
	public void AColourSavedWithDoneIsKeptAfterARestartAndWornAndCancelReverts() {
		Returning();
		Open();
		Choose("Body", "male_body");
		Choose("Hair", "male_hair_short_white");
		Transform red = Rows("CustomizeColor/itemParent").Last();
		Color chosen = red.GetComponent<Image>().color;
		Click(red);
		Run("click " + Panel + "doneButton");
		Assert.Contains("Canvas/startPanel", Run("screen"));
		Assert.Null(EngineHost.Find("Canvas/characterPanel"));

		// Resetting the host and starting again shows that the chosen colour and male build
		// survive through saved data.
		EngineHost.Reset();
		Example.Scenes.Register();
		StartGame();
		Assert.Equal(CharacterSex.Male, Saved.GetDefaultSex());
		Assert.Equal(chosen, Saved.GetDefault()[CharacterType.Hair].Color);
		// The hair layer is the player's ChangeAnimation child whose type field is Hair.
		SpriteRenderer hair = GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<ChangeAnimation>()
			.First(l => Get<CharacterType>(l, "type") == CharacterType.Hair).GetComponent<SpriteRenderer>();
		Assert.True(hair.enabled);
		Assert.Equal(chosen, hair.color);
		Assert.Equal("male_hair_short_white_0", hair.sprite.name);

		Open();
		Choose("Hair", "male_hair_short_white");
		Click(Rows("CustomizeColor/itemParent").First());
		Choose("Body", "female_body");
		// Cancel after changing the colour and body leaves the saved body, the saved hair colour
		// and the worn colour as they were.
		Run("click " + Panel + "cancelButton");
		Assert.Equal("male_body", Saved.GetDefault()[CharacterType.Body].ID);
		Assert.Equal(chosen, Saved.GetItemById("male_hair_short_white").Color);
		Assert.Equal(chosen, hair.color);
	}

	[Fact]
	public void ALockedItemOpensThePromo() {
		Returning();
		Open();
		Choose("Body", "male_body");
		Choose("Accessory", "male_neck_tie_white");
		// A locked tie is not worn; the promo modal offers it instead.
		Assert.Null(Worn(CharacterType.Neck));
		string screen = Run("screen");
		Assert.Contains("Canvas/storePromoModal/title \"Not Enough Greenbacks\"", screen);
		Assert.Contains("Canvas/storePromoModal/buyButton/buyText \"Buy Tie\"", screen);
	}

	[Fact]
	public void BuyingACharacterGoodInTheStoreUnlocksIt() {
		Returning();
		StoreInventory.GiveItem("currency_greenbacks", 100);
		Run("click Canvas/startPanel/storeButton");
		Run("frames 5");
		Transform tank = EngineHost.Find("Canvas/Items/itemParent").transform.Cast<Transform>().First(r => r.Find("name").GetComponent<Text>().text == "Tank");
		Click(tank.Find("buyButton"));
		// The unlock survives LoadSave, and only the bought good changes: the sleeveless top stays
		// locked.
		Assert.False(Saved.GetItemById("female_top_tank_white").IsLocked);
		StatsManager.instance.LoadSave();
		Assert.False(Saved.GetItemById("female_top_tank_white").IsLocked);
		Assert.True(Saved.GetItemById("female_top_sleeveless_white").IsLocked);
	}
}
