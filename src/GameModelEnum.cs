/// <summary>
/// Game modes as GameModeService stores them.
/// </summary>
public enum GameModelEnum
{
	BADGE_CHALLNGE = GameModeService.CHALLANGE_MODE,
}
