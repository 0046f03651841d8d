/// <summary>
/// Values of PlayerData.InGame.
/// </summary>
public static class EnterGame
{
	// Not in the game yet: login sets InGame to 0.
	public const int No = 0;
}
