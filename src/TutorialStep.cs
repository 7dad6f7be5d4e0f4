/// <summary>
/// The tutorial's steps. None, the default, is before the first step.
/// </summary>
public enum TutorialStep {
	None = 0,
	Reward,
	Character,
	Movement,
	Item,
	Equip,
	Ammo,
	TakeDown,
	End
}
