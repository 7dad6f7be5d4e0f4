/*
 * Holds one character asset's identity, display name, icon, sex, type and colorability.
 */
using UnityEngine;

public class CharacterAsset: ScriptableObject {
	public string ID;
	public string Name;
	public Sprite Icon;
	public CharacterSex Sex;
	public CharacterType Type;
	public bool CanColor;
}
