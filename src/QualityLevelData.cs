/*
 * Plain fields for one quality level: upgrade cost, cost type, pet score multiplier.
 */
using UnityEngine;
using LitJson;

public class QualityLevelData
{
	public int upgradeCost;
	public string upgradeCostType;
	public float petScoreMultiplier;
	
}
