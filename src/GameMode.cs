/// <summary>
/// Game mode values compared with GameModeService.GetCurrentGameMode(). HotPlay is a run of an
/// event, the mode the home UI is still in when it comes back from one.
/// </summary>
public class GameMode
{
	public const int HotPlay = GameModeService.EVENT_MODE;
}
