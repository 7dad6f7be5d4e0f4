/// <summary>
/// How a player item is used: fired ahead, dropped behind, or a passive upgrade.
/// </summary>
public enum ItemType {
	Shoot,
	Drop,
	Upgrade
}
