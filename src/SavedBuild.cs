using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The player's saved character: an item ID and colour per type, and the unlocked items. The
/// character items are made from the assets in Resources on first use and are not saved. Items
/// that are not store goods are free, and they are the default build of their sex.
/// </summary>
[Serializable]
public class SavedBuild {
	private Dictionary<CharacterType, string> build = new Dictionary<CharacterType, string>();
	private Dictionary<CharacterType, float[]> colors = new Dictionary<CharacterType, float[]>();
	private List<string> unlocked = new List<string>();

	[NonSerialized]
	private List<CharacterItem> items;
	[NonSerialized]
	private List<CharacterItem> freeItems;

	private List<CharacterItem> allItems {
		get {
			if(items == null) {
				loadItems();
			}
			return items;
		}
	}

	private void loadItems() {
		items = new List<CharacterItem>();
		freeItems = new List<CharacterItem>();
		CharacterCategory[] categories = Resources.LoadAll<CharacterCategory>("Characters/Categories");
		List<string> goods = new List<string>();
		foreach(VirtualGood good in new Products().GetGoods()) {
			goods.Add(good.ItemId);
		}

		foreach(CharacterAsset asset in Resources.LoadAll<CharacterAsset>("Characters/Assets/")) {
			CharacterItem item = new CharacterItem(asset);
			item.Category = Array.Find(categories, delegate(CharacterCategory cat) {
				return cat.Type == item.Type && (cat.Sex == item.Sex || cat.Sex == CharacterSex.Shared || item.Sex == CharacterSex.Shared);
			});
			item.IsLocked = goods.Contains(item.ID) && !unlocked.Contains(item.ID);
			CharacterAssetHelper.SetCharacterAssetSprites(item);
			CharacterAssetHelper.SetCharacterAssetIcon(item);
			CharacterAssetHelper.SetDefaultColor(item);
			// The editor's side view is the strip's first frame, a running one.
			if(item.Sprites != null) {
				item.AvatarAlt = item.Sprites[0];
			}
			items.Add(item);
			if(!goods.Contains(item.ID)) {
				freeItems.Add(item);
			}
		}
	}

	/// <summary>
	/// The saved build, with its saved colours.
	/// </summary>
	public Dictionary<CharacterType, CharacterItem> GetDefault() {
		Dictionary<CharacterType, CharacterItem> result = new Dictionary<CharacterType, CharacterItem>();
		foreach(KeyValuePair<CharacterType, string> pair in build) {
			CharacterItem item = GetItemById(pair.Value);
			if(item != null) {
				if(colors.ContainsKey(pair.Key)) {
					float[] c = colors[pair.Key];
					item.Color = new Color(c[0], c[1], c[2], c[3]);
				}
				result[pair.Key] = item;
			}
		}
		return result;
	}

	/// <summary>
	/// The saved build when it is of that sex, else the sex's free items.
	/// </summary>
	public Dictionary<CharacterType, CharacterItem> GetDefault(CharacterSex sex) {
		if(sex == GetDefaultSex()) {
			return GetDefault();
		}
		Dictionary<CharacterType, CharacterItem> result = new Dictionary<CharacterType, CharacterItem>();
		foreach(CharacterType type in Enum.GetValues(typeof(CharacterType))) {
			CharacterItem item = GetDefaultAsset(sex, type);
			if(item != null) {
				result[type] = item;
			}
		}
		return result;
	}

	/// <summary>
	/// Saves the build's item and colour for each type.
	/// </summary>
	public void SetDefault(Dictionary<CharacterType, CharacterItem> newBuild) {
		build = new Dictionary<CharacterType, string>();
		colors = new Dictionary<CharacterType, float[]>();
		foreach(KeyValuePair<CharacterType, CharacterItem> pair in newBuild) {
			build[pair.Key] = pair.Value.ID;
			Color c = pair.Value.Color;
			colors[pair.Key] = new float[] { c.r, c.g, c.b, c.a };
		}
	}

	/// <summary>
	/// The saved Body's sex; None when no Body is saved.
	/// </summary>
	public CharacterSex GetDefaultSex() {
		if(build.ContainsKey(CharacterType.Body)) {
			CharacterItem body = GetItemById(build[CharacterType.Body]);
			if(body != null) {
				return body.Sex;
			}
		}
		return CharacterSex.None;
	}

	/// <summary>
	/// The sex's free item of that type, or null.
	/// </summary>
	public CharacterItem GetDefaultAsset(CharacterSex sex, CharacterType type) {
		if(items == null) {
			loadItems();
		}
		return freeItems.Find(item => item.Type == type && (item.Sex == sex || item.Sex == CharacterSex.Shared));
	}

	public List<CharacterItem> GetOptionsBy(CharacterType type) {
		return allItems.FindAll(item => item.Type == type);
	}

	/// <summary>
	/// Items of the type for that sex, shared ones included.
	/// </summary>
	public List<CharacterItem> GetOptionsBy(CharacterSex sex, CharacterType type) {
		return allItems.FindAll(item => item.Type == type && (item.Sex == sex || item.Sex == CharacterSex.Shared));
	}

	public List<CharacterItem> GetUnlockedOptionsBy(CharacterSex sex, CharacterType type) {
		return GetOptionsBy(sex, type).FindAll(item => !item.IsLocked);
	}

	public CharacterItem GetItemById(string id) {
		return allItems.Find(item => item.ID == id);
	}

	public void UnlockItem(CharacterItem item) {
		item.IsLocked = false;
		if(!unlocked.Contains(item.ID)) {
			unlocked.Add(item.ID);
		}
	}

	public void LockItem(CharacterItem item) {
		item.IsLocked = true;
		unlocked.Remove(item.ID);
	}

	/// <summary>
	/// A random locked item, one for the saved sex when there is one; null when all are unlocked.
	/// </summary>
	public CharacterItem GetRewardItem() {
		CharacterSex sex = GetDefaultSex();
		List<CharacterItem> locked = allItems.FindAll(item => item.IsLocked && (item.Sex == sex || item.Sex == CharacterSex.Shared));
		if(locked.Count == 0) {
			locked = allItems.FindAll(item => item.IsLocked);
		}
		if(locked.Count == 0) {
			return null;
		}
		return locked[UnityEngine.Random.Range(0, locked.Count)];
	}
}
