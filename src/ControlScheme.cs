/// <summary>
/// How the player steers: dragging a finger, or the on-screen up and down buttons.
/// </summary>
public enum ControlScheme {
	Drag,
	Buttons
}
