/// <summary>
/// None is not chosen yet; Shared items and categories suit either sex.
/// </summary>
public enum CharacterSex {
	None,
	Male,
	Female,
	Shared
}
