/*
 * Picks sea coin pattern names. It returns the guide pattern once during the first guided fly.
 * Otherwise it gives two random patterns, then sea_lv_end, then sea_lv_dummy until patternIdx is
 * zeroed. It registers for the reset-sea-pattern notification.
 */
using UnityEngine;

public class SeaCoinSelector : PatternSelector {

    private int patternIdx;

	void Awake () 
	{
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_RESET_SEA_PATTERN);
	}

	private void ResetSeaPattern()
	{
        patternIdx = 0;
	}


    protected override string GetNormalPattern()
    {
		// The guide case needs the first-fly flag and guide index 14. It clears the flag, so it
		// fires once.
		bool isGuide = ServiceFactory.SharedFactory.GetGuideService().GetIsFirstFly() && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 14;
		Debug.Log(isGuide + "  bbbbbbbbbb");
		if (isGuide)
		{
			Debug.Log("abccccccccccccccccccccccccccccccc");
			ServiceFactory.SharedFactory.GetGuideService().SetIsFirstFly(false);
			return "sea_lv_Guide";
		}
		else if (patternIdx == 2)
		{
			Debug.Log ("addddddddddddddddddddddddddddddd");
			patternIdx++;
			return "sea_lv_end";
		}
		else if (patternIdx >2)
		{	
			Debug.Log ("cccccccccccccccccccccccccccccccc");
			return "sea_lv_dummy";
		}
		else
		{
			Debug.Log ("fffffffffffffffffffffffffffffffff");
			// Int Range(1, 5) leaves out 5, giving sea_lv1 to sea_lv4.
			int patternName = UnityEngine.Random.Range(1, 5);
	        patternIdx++;
	        return "sea_lv" + patternName;
		}
    }
}
