/*
 * Asset data: default colour and palette for one sex and type.
 */
using UnityEngine;

public class CharacterAssetColor : ScriptableObject {
	public CharacterSex Sex;
	public CharacterType Type;
	public Color DefaultColor;
	public Color[] Colors;
}
