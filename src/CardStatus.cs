/// <summary>
/// How a card in a bag or list is drawn: in the upgrade view or the normal one, in the team or
/// not, selected or not.
/// </summary>
public enum CardStatus
{
	NORMAL,
	NORMAL_SELECTED,
	NORMAL_TEAM,
	NORMAL_TEAM_SELECTED,
	UPGRADE_SELECTED,
	UPGRADE_TEAM,
	UPGRADE_TEAM_SELECTED,
	UPGRADE_CHOSE_CANCEL,
}
