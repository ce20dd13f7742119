/*
 * Plain fields: required exp, score multiplier, feed exp and feed cost.
 */
using UnityEngine;
using LitJson;

public class StarLevelData
{
	public int requiredExp;
	public float scoreMultiplier;
	public int feedExp;
	public int feedCost;

}
