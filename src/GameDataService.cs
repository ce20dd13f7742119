/*
 * Serves the game's numbers for cards, pets and tails. The card experience table is read once from
 * a tab-separated resource and cached in a static field for every later instance, while the other
 * values come from fixed per-star or per-quality arrays and formulas. Draw chances are turned into
 * rising thresholds from 0 to 100, one per card or pet id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数值服务：卡片等级经验表读自 EXPForNextCardLevel（行 = 等级 0..80，列 = 最高星级 1..5，-1 = 没有下一级），
/// 其余数值按星级、品质、等级计算。抽卡、抽宠物的概率为按 id 累加的 0..100 阈值。
/// </summary>
public class GameDataService : IGameDataService
{
	static int[] TOP_LEVEL_FOR_STAR = {0, 10, 20, 40, 60, 80};
	static int[] START_STAR_FOR_STAR = {0, 1, 1, 1, 1, 2};
	static int[] START_LEVEL_FOR_STAR = {0, 1, 1, 1, 5, 10};
	static int[] PET_TOP_LEVEL_FOR_QUALITY = {0, 5, 10, 15, 20};

	//抽卡权重，按最高星级 1..5；9号（boss）与28、29号不出现在卡池里
	static float[] CARD_COIN_WEIGHT = {0, 10, 10, 4, 1, 0};
	static float[] CARD_FIVE_COIN_WEIGHT = {0, 8, 10, 6, 2, 0};
	static float[] CARD_DIAMOND_WEIGHT = {0, 0, 2, 10, 6, 2};
	static float[] CARD_FIVE_DIAMOND_WEIGHT = {0, 0, 1, 8, 8, 3};
	//抽宠物权重，按品质 1..4
	static float[] PET_COIN_WEIGHT = {0, 10, 5, 1, 0};
	static float[] PET_DIAMOND_WEIGHT = {0, 0, 6, 4, 1};

	static int[,] expTable;

	public GameDataService()
	{
		if (expTable == null)
		{
			TextAsset text = (TextAsset)Resources.Load("EXPForNextCardLevel");
			string[] rows = text.text.TrimEnd().Split('\n');
			expTable = new int[rows.Length, 6];
			// Each row is a level and each cell a top star; column 0 stays unused, so the table is
			// read as expTable[level, topStar].
			for (int level = 0; level < rows.Length; level++)
			{
				string[] cells = rows[level].Split('\t');
				for (int star = 1; star <= cells.Length; star++)
				{
					expTable[level, star] = int.Parse(cells[star - 1]);
				}
			}
		}
	}

	public int GetTopLevelForStar(int star)
	{
		return TOP_LEVEL_FOR_STAR[star];
	}

	public int GetStartStarForStar(int topStar)
	{
		return START_STAR_FOR_STAR[topStar];
	}

	public int GetStartLevelForStar(int topStar)
	{
		return START_LEVEL_FOR_STAR[topStar];
	}

	public int GetExpForNextCardLevel(int topStar, int level)
	{
		// Levels past the last row report -1, the same as having no next level.
		if (level >= expTable.GetLength(0))
		{
			return -1;
		}
		return expTable[level, topStar];
	}

	/// <summary>
	/// 被吃掉的卡给出它升到当前等级所花经验的五分之一，另加它1级经验的五分之一
	/// </summary>
	public int GetExpOfFeedCard(int topStar, int level)
	{
		// Level 1's experience is counted twice, once as the bonus and once in the loop. At level
		// 3 the result is (exp(1) + exp(1) + exp(2)) / 5, with integer division.
		int expSum = GetExpForNextCardLevel(topStar, 1);
		for (int i = 1; i < level; i++)
		{
			expSum += GetExpForNextCardLevel(topStar, i);
		}
		return expSum / 5;
	}

	public int GetCostOfFeedCard(int topStar, int level)
	{
		// For example, top star 3 at level 10 costs 3 * (500 + 775) = 3825.
		return topStar * (50 * level + 775);
	}

	public float GetCardScoreMultiplier(int topStar, int level, int characterId)
	{
		// For example, top star 4 at level 10 gives 40 / 20f = 2.0.
		return topStar * level / 20f;
	}

	public float[] GetBuyCardCoinProbability()
	{
		return GetCardProbability(CARD_COIN_WEIGHT);
	}

	public float[] GetBuyCardDiamondProbability()
	{
		return GetCardProbability(CARD_DIAMOND_WEIGHT);
	}

	public float[] GetBuyCardFiveCoinProbability()
	{
		return GetCardProbability(CARD_FIVE_COIN_WEIGHT);
	}

	public float[] GetBuyCardFiveDiamondProbability()
	{
		return GetCardProbability(CARD_FIVE_DIAMOND_WEIGHT);
	}

	public int GetPetTopLevelForQuality(int quality)
	{
		return PET_TOP_LEVEL_FOR_QUALITY[quality];
	}

	public float GetPetScoreMultiplier(int quality, int level)
	{
		// For example, quality 2 at level 5 gives 2 * 0.4 = 0.8.
		return quality * (0.2f + 0.04f * level);
	}

	public int GetCostOfUpgradePet(int quality, int level)
	{
		return 500 * quality * level;
	}

	//宠物升级只花金币
	public string GetCostTypeOfUpgradePet(int quality, int level)
	{
		return GlobalConstant.COIN_TYPE;
	}

	public float[] GetBuyPetCoinProbability()
	{
		return GetPetProbability(PET_COIN_WEIGHT);
	}

	public float[] GetBuyPetDiamondProbability()
	{
		return GetPetProbability(PET_DIAMOND_WEIGHT);
	}

	//最高5级的尾巴用钻石，其余用金币；level 为要买到或升到的等级
	public int GetCostForNextTailLevel(int topLevel, int level)
	{
		if (GetCostTypeForNextTailLevel(topLevel, level) == GlobalConstant.DIAMOND_TYPE)
		{
			// For example, top level 5 bought to level 3 costs 60 diamonds, while top level 3 at
			// level 2 costs 6000 coins.
			return 20 * level;
		}
		return 1000 * topLevel * level;
	}

	public string GetCostTypeForNextTailLevel(int topLevel, int level)
	{
		return topLevel >= 5 ? GlobalConstant.DIAMOND_TYPE : GlobalConstant.COIN_TYPE;
	}

	public float GetTailScoreMultiplyValue(int topLevel, int level)
	{
		return 1f + 0.04f * topLevel * level;
	}

	float[] GetCardProbability(float[] weightForStar)
	{
		LitJson.JsonData players = PlayerDataProvider.getPlayers();
		float[] weights = new float[30];
		for (int i = 0; i < weights.Length; i++)
		{
			// Ids 9, 28 and 29 keep weight 0, so their threshold equals the one before it and they
			// can never be drawn.
			if (i != 9 && i < 28)
			{
				weights[i] = weightForStar[int.Parse(players[i]["topStar"].ToString())];
			}
		}
		return Accumulate(weights);
	}

	float[] GetPetProbability(float[] weightForQuality)
	{
		IList<Pet> pets = ServiceFactory.SharedFactory.GetPetDataService().GetAllPets();
		float[] weights = new float[pets.Count];
		for (int i = 0; i < pets.Count; i++)
		{
			// Weights are indexed by pet id, so the ids must run from 0 to Count - 1.
			weights[pets[i].id] = weightForQuality[pets[i].quality];
		}
		return Accumulate(weights);
	}

	//累加成 0..100 的阈值，最后一项正好是 100
	float[] Accumulate(float[] weights)
	{
		float total = 0;
		foreach (float weight in weights)
		{
			total += weight;
		}
		float[] probability = new float[weights.Length];
		float sum = 0;
		for (int i = 0; i < weights.Length; i++)
		{
			sum += weights[i];
			// Setting the last step to exactly 100 avoids float rounding. Weights {1, 1, 2} give
			// 25, 50, 100, and all-zero weights give 100 everywhere.
			probability[i] = sum == total ? 100f : sum * 100f / total;
		}
		return probability;
	}
}
