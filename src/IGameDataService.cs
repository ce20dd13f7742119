/// <summary>
/// 卡片、宠物、尾巴的数值表
/// </summary>
public interface IGameDataService
{
	/// <summary>
	/// Card values are looked up by the card's top star and its level. The pet values below use
	/// quality and level, and the tail values use top level and level.
	/// </summary>
	int GetTopLevelForStar(int star);

	int GetStartStarForStar(int topStar);

	int GetStartLevelForStar(int topStar);

	int GetExpForNextCardLevel(int topStar, int level);

	int GetExpOfFeedCard(int topStar, int level);

	int GetCostOfFeedCard(int topStar, int level);

	float GetCardScoreMultiplier(int topStar, int level, int characterId);

	float[] GetBuyCardCoinProbability();

	float[] GetBuyCardDiamondProbability();

	float[] GetBuyCardFiveCoinProbability();

	float[] GetBuyCardFiveDiamondProbability();

	int GetPetTopLevelForQuality(int quality);

	float GetPetScoreMultiplier(int quality, int level);

	int GetCostOfUpgradePet(int quality, int level);

	/// <summary>
	/// Pet and tail upgrades each split their price into an amount and a separate cost-type string,
	/// so both calls are needed to price one step.
	/// </summary>
	string GetCostTypeOfUpgradePet(int quality, int level);

	float[] GetBuyPetCoinProbability();

	float[] GetBuyPetDiamondProbability();

	int GetCostForNextTailLevel(int topLevel, int level);

	string GetCostTypeForNextTailLevel(int topLevel, int level);

	float GetTailScoreMultiplyValue(int topLevel, int level);
}
