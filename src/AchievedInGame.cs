/// <summary>
/// Receives an achievement to show in game.
/// </summary>
public delegate void AchievedInGame(AchievementCR achievement);
