/// <summary>
/// The way the avatar in the character editor faces.
/// </summary>
public enum AvatarFacing {
	Front,
	Side
}
