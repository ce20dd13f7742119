/*
 * Card contract for lookups, levels and experience, stage-ups that feed one card id into another,
 * buying sets, feeding and removal. CreateTargetCard takes a character id, level and star, and
 * returns an int rather than a Card.
 */
using System.Collections.Generic;

public interface ICardService
{
	Card GetCard(int cardId);
	Card GetDefaultCard();
	IList<int> GetEvolutionCardIds(Card card, bool isInLineup);
	bool CanUsedForStageUp(int cardId, int feedCardId);
	IList<Card> GetAllCards();
	void RefreshCards();
	bool CanGoToNextStage(int cardId);
	bool GoToNextStage(int cardId, int feedCardId);
	void SetCardExp(int cardId, int exp);
	bool CanGoToNextLevel(int cardId);
	IList<Card> BuyCardSet(bool highQuality, int cardCount);
	void RemoveCards(IList<Card> removeCardsList);
	void FeedCards(IList<Card> feedCards, int cardId);
	void SetDefaultCard(int cardId);
	int CreateTargetCard(int charactorID, int level, int star);
	int GetLargestCharacterLevel(int characterId);
	int GetLargestCardStar();
	void ResetCardID();
}
