/// <summary>
/// Lineup contract covering slots unlocked by index, card membership and position, and the team
/// score multiplier. SetTeamLineup's fourth slot defaults to -1.
/// </summary>
public interface ILineUpService
{
	void SetSlotStatusToUnLock(int slotIdx);
	bool isInLineup(int cardId);
	int GetTeamNumber();
	int[] GetContinuousLineUp();
	int[] GetLineUp();
	bool GetSlotStatusIsUnLock(int slotIdx);
	int GetCardLineupIndex(int cardId);
	void ChangeToLineup(int slotId, int cardId);
	void RemoveFromLineup(int cardId);
	void AddToLineup(int cardId);
	void SetTeamLineup(int one, int tow, int three, int four = -1);
	float GetTeamScoreMultiplier();
}
