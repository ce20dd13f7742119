/*
 * Checks the game data service from the shared ServiceFactory against fixed values on Start,
 * logging an error for each mismatch and a closing line when done. The expectations cover, per
 * star, the top level, start level and start star, then the exp needed for the next level, and the
 * exp, score multiplier and cost of feeding a card.
 */
using UnityEngine;

public class GameDataServiceTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		IGameDataService   testGameData = ServiceFactory.SharedFactory.GetGameDataService();
		
	
		AssertEqual("top star wrong",10, testGameData.GetTopLevelForStar(1));
		AssertEqual("top star wrong",20, testGameData.GetTopLevelForStar(2));
		AssertEqual("top star wrong",40, testGameData.GetTopLevelForStar(3));
		AssertEqual("top star wrong",60, testGameData.GetTopLevelForStar(4));
		AssertEqual("top star wrong",80, testGameData.GetTopLevelForStar(5));
		
		AssertEqual("start level wrong",1, testGameData.GetStartLevelForStar(1));
		AssertEqual("start level wrong",1, testGameData.GetStartLevelForStar(2));
		AssertEqual("start level wrong",1, testGameData.GetStartLevelForStar(3));
		AssertEqual("start level wrong",5, testGameData.GetStartLevelForStar(4));
		AssertEqual("start level wrong",10, testGameData.GetStartLevelForStar(5));
		
		AssertEqual("start star wrong",1, testGameData.GetStartStarForStar(1));
		AssertEqual("start star wrong",1, testGameData.GetStartStarForStar(2));
		AssertEqual("start star wrong",1, testGameData.GetStartStarForStar(3));
		AssertEqual("start star wrong",1, testGameData.GetStartStarForStar(4));
		AssertEqual("start star wrong",2, testGameData.GetStartStarForStar(5));
		
		AssertEqual("required exp wrong",0, testGameData.GetExpForNextCardLevel(2,0));
		AssertEqual("required exp wrong",1200, testGameData.GetExpForNextCardLevel(2,1));
		AssertEqual("required exp wrong",11610, testGameData.GetExpForNextCardLevel(2,10));
		
		AssertEqual("required exp wrong",1600, testGameData.GetExpForNextCardLevel(3,1));
		AssertEqual("required exp wrong",53200, testGameData.GetExpForNextCardLevel(5,79));
		// Star 5 tops out at level 80 per the checks above, and the next-level exp there is
		// expected to be -1.
		AssertEqual("required exp wrong",-1, testGameData.GetExpForNextCardLevel(5,80));

		AssertEqual("feed exp wrong", 429336, testGameData.GetExpOfFeedCard(5,80));
		// The float multiplier is compared to 20 within 0.001 and the resulting bool is asserted
		// against true.
		AssertEqual("feed exp wrong", true, Mathf.Abs(20 - testGameData.GetCardScoreMultiplier(5, 80,1)) < 0.001);
		AssertEqual("feed cost wrong", 23875, testGameData.GetCostOfFeedCard(5, 80));

		Debug.Log ("GameDataServiceTest finish");
	}	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Uses expected.Equals, so boxed types must match as well as values, such as int with int.
	/// </summary>
	private void AssertEqual(string msg, object expected, object actual)
	{
		if(!expected.Equals(actual))
		{
			Debug.LogError("assertion failed with msg " + msg + " expected " + expected + " but actual " + actual);
		}
	}
}
