/// <summary>
/// The pages that navigation switches between. Member names are part of the handler names
/// (UiNavigationShowPLAYER_PAGE), so they must not be renamed. NONE is the home page, with no
/// navigation page shown.
/// </summary>
public enum NavigationStep
{
	NONE,
	EVENT_PAGE,
	EVENT_DETAIL_PAGE,
	EVENT_RANK_PAGE,
	EVENT_MARKET,
	COIN_MARKET,
	DIAMOND_MARKET,
	STAMINA_MARKET,
	CARD_MARKET,
	PET_MARKET,
	PET_PAGE,
	PET_BOOK_PAGE,
	PLAYER_PAGE,
	PLAYER_BOOK_PAGE,
	TAIL_PAGE,
	TOOL_UPGRADE_PAGE,
	TOOL_BUY_PAGE,
}
