/// <summary>
/// Holds the current game mode as an int. Player.ActualDie compares it with
/// GameModeService.CHALLANGE_MODE.
/// </summary>
public interface IGameModeService
{
	void SetLastGameMode(int inGameMode);
	int GetCurrentGameMode();
	void SetCurrentGameMode(int currentGameMode);
}
