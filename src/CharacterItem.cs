/*
 * Wraps a CharacterAsset as a per-item record: it copies the asset's basic fields and adds equip,
 * lock, sprite, color and category state that other code fills in.
 */
using UnityEngine;

public class CharacterItem {
    public string ID;
	public string Name;
	public Sprite Icon;
	public Sprite Avatar;
	public Sprite AvatarAlt;
	public CharacterSex Sex;
	public CharacterType Type;
	public bool CanColor;
	public bool IsEquipped;
	public bool IsLocked;
	public Sprite[] Sprites;
	public Color Color;
	public CharacterAssetColor ColorOptions;
	public CharacterCategory Category;

	public CharacterItem(CharacterAsset asset) {
		ID = asset.ID;
		Name = asset.Name;
		Icon = asset.Icon;
		CanColor = asset.CanColor;
		Sex = asset.Sex;
		Type = asset.Type;

		// Transparent black marks the color as unset, and CharacterAssetHelper.SetDefaultColor
		// replaces only this value.
		Color = new Color(0, 0, 0, 0);
	}

	/// <summary>
	/// Feet and Neck items leave out the category, so Sex Male and Name "Red" give "Male Red".
	/// Other types append Category.DisplayName, which needs Category set first.
	/// </summary>
	public string LongName {
		get {
			if(Type == CharacterType.Feet || Type == CharacterType.Neck) {
				return Sex + " " + Name;
			} else {
				return Sex + " " + Name + " " + Category.DisplayName;
			}
		}
	}
}
