/*
 * Skill contract for a run, read by Player for the score multiplier at Init and for coin gains.
 */
using System.Collections.Generic;

/// <summary>
/// 技能服务：本局技能列表（编队卡片、出战宠物、尾巴、神秘盒子）及其效果
/// </summary>
public interface ISkillService
{
	void SetAllGameSkillList();

	void ClearSkillList();

	float GetPermanantSkillsUp(TOOL_TYPE toolType);

	/// <summary>
	/// Player.Init starts the multiplier at 1 plus the summed uiScroreAddCount values, so deltas of
	/// 0.2 and 0.3 give 1.5.
	/// </summary>
	List<UIScroreAddData> GetPreGameScoreMultiplierDelta();

	PostGameBonusData GetPostGameMultiplierDelta();

	float GetFligthStatusEnergyBottleExtraUp();

	float GetFligthStatusEnergyConsumptionDown();

	/// <summary>
	/// Used as a fraction during flight: a coin worth 2 with 0.5 returned gains 2 plus the rounded
	/// 1, so 3.
	/// </summary>
	float GetFligthStatusCoinGetAddPercent();

	float GetEnlargeCoinExtraIncrease();

	bool GetIfcanDierushFromMyserious();

	void FireSkillWithTaskID(int taskId);

	string GetNowClicleCardSkillsDes(int cardId);

	string GetNowClicleCardSkillsDesInTujian(int characterId);

	string GetNowPetSkillsDes(int petId);

	string GetTailSkillsDescription(int tailId);
}
