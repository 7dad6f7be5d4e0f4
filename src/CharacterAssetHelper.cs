/*
 * Fills a CharacterItem's derived fields from Resources: the color option that matches its sex (or
 * Shared) and type, its sprite sheet, and its icon and avatar. It also capitalises the first
 * letter of each word in strings. The color table is loaded on the first SetDefaultColor call and
 * kept in a static field for later calls.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public static class CharacterAssetHelper {
	/// <summary>
	/// Loaded once by the first SetDefaultColor call and never reloaded afterwards.
	/// </summary>
	private static CharacterAssetColor[] colorOptions;

	public static void SetDefaultColor(CharacterItem asset) {
		if(colorOptions == null) {
			colorOptions = Resources.LoadAll<CharacterAssetColor>("Characters/Colors/");
		}

		if(asset.CanColor) {
			foreach(CharacterAssetColor option in colorOptions) {
				// The first option whose sex is the item's or Shared and whose type matches wins,
				// and the break skips any later matches.
				if(option.Sex == asset.Sex || option.Sex == CharacterSex.Shared) {
					if(option.Type == asset.Type) {
						asset.ColorOptions = option;

						// Fully transparent black is the value CharacterItem's constructor writes,
						// so only an unset color gets the default and a chosen one is kept.
						if(asset.Color == new Color(0, 0, 0, 0)) {
							asset.Color = option.DefaultColor;
						}

						break;
					}
				}
			}
		} else {
			asset.Color = Color.white;
		}
	}

	public static void SetCharacterAssetSprites(CharacterItem asset) {
		// An empty result leaves any Sprites array already on the item unchanged.
		Sprite[] sprites = Resources.LoadAll<Sprite>("Characters/Sprites/" + asset.ID);

		if(sprites.Length > 0) {
			asset.Sprites = sprites;
		}
	}

	/// <summary>
	/// Prefers the dedicated icon. Without one, sprite 14 of the sheet serves as both icon and
	/// avatar. With neither, both fields keep their old values.
	/// </summary>
	public static void SetCharacterAssetIcon(CharacterItem asset) {
		Sprite icon = Resources.Load<Sprite>("Characters/Icons/" + asset.ID);
		Sprite[] sprites = Resources.LoadAll<Sprite>("Characters/Sprites/" + asset.ID);

		if(icon != null) {
			// The avatar comes from index 14, so a sheet of fewer than 15 sprites gives none.
			if(sprites.Length > 14) {
				asset.Avatar = sprites[14];
			}
			asset.Icon = icon;
		} else if(sprites.Length > 14) {
			asset.Avatar = sprites[14];
			asset.Icon = sprites[14];
		}
	}

	/// <summary>
	/// Rewrites the given array in place and returns that same array.
	/// </summary>
	public static string[] UpperCaseString(string[] lcaseString) {
		for(int i = 0; i < lcaseString.Length; i++) {
			lcaseString[i] = UpperCaseString(lcaseString[i]);
		}

		return lcaseString;
	}

	/// <summary>
	/// Uppercases each lowercase letter at the start of the string or after whitespace, so "red
	/// shoe" becomes "Red Shoe". Letters inside words are left as they are.
	/// </summary>
	public static string UpperCaseString(string lcaseString) {
		return Regex.Replace(lcaseString, @"(?<!\S)\p{Ll}", delegate(Match m) {
			return m.Value.ToUpper();
		});
	}
}
