/// <summary>
/// Scenes loaded by name; each member's name is the scene's name.
/// </summary>
public enum Scene {
	Office,
	Store
}
