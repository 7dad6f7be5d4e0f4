/// <summary>
/// The parts a character is built from; None is no part.
/// </summary>
public enum CharacterType {
	None,
	Body,
	Glasses,
	Hair,
	Feet,
	Dress,
	Bottom,
	Top,
	Neck
}
