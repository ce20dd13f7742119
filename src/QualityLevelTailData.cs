/*
 * Plain fields for one level: upgrade cost, cost type, tail score multiplier.
 */
using UnityEngine;
using LitJson;

public class QualityLevelTailData
{
	public int upgradeCost;
	public string upgradeCostType;
	public float tailScoreMultiplier;

}
