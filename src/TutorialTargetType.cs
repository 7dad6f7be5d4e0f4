/// <summary>
/// What a tutorial step spawns for the player to reach: a point, ammo, an item or an enemy.
/// </summary>
public enum TutorialTargetType {
	Point,
	Ammo,
	Item,
	Enemy
}
