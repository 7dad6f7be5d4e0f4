/*
 * Asset data for one customize category: label, type, icons and sex.
 */
using UnityEngine;

public class CharacterCategory : ScriptableObject {
	public string DisplayName;
	public CharacterType Type;
	public Sprite Icon;
    public Sprite FemaleIcon;
    public CharacterSex Sex;
}
