/*
 * Keeps the guide index, the guide step and seven first-time flags in PreviewLabs.PlayerPrefs, one
 * key each. Every read goes through GetInt or GetIsFirst. When the key is missing, these write the
 * default into the store before reading, so a read on a fresh save also creates the entry. Setters
 * write straight through without checking the value. SetGuideIndex and SetGuideStepToNext both end
 * in SetGuideStep, so the step always lives under the one step key.
 */
using UnityEngine;

/// <summary>
/// The running guide (index -1 none, 0 new player, 1-11 tutorial, 12 first event, 13 alley,
/// 14 fly, 15 pet, 16 tail, 17 event shop, 18 tool), its step, and the first-time flags, kept in
/// PreviewLabs PlayerPrefs. A save with no index is a new player's.
/// </summary>
public class GuideService : IGuideService
{
	/// <summary>
	/// These strings are the keys the values are saved under. If one is changed, the old value is
	/// left behind, and reads then behave as on a fresh save: GetInt yields its default and
	/// GetIsFirst yields true.
	/// </summary>
	private static string GUIDE_INDEX_KEY = "GUIDE_INDEX_KEY";
	private static string GUIDE_STEP_KEY = "GUIDE_STEP_KEY";
	private static string IS_FIRST_EVENT_KEY = "IS_FIRST_EVENT_KEY";
	private static string IS_FIRST_EVENT_MARKET_KEY = "IS_FIRST_EVENT_MARKET_KEY";
	private static string IS_FIRST_FLY_KEY = "IS_FIRST_FLY_KEY";
	private static string IS_FIRST_AELLY_KEY = "IS_FIRST_AELLY_KEY";
	private static string IS_FIRST_PET_KEY = "IS_FIRST_PET_KEY";
	private static string IS_FIRST_TAIL_KEY = "IS_FIRST_TAIL_KEY";
	private static string IS_FIRST_TOOL_KEY = "IS_FIRST_TOOL_KEY";

	/// <summary>
	/// A missing key is written with defaultValue before the read, so the default is stored from
	/// then on rather than only returned.
	/// </summary>
	private int GetInt (string key, int defaultValue)
	{
		if (!PreviewLabs.PlayerPrefs.HasKey (key)) {
			PreviewLabs.PlayerPrefs.SetInt (key, defaultValue, true);
		}
		return PreviewLabs.PlayerPrefs.GetInt (key);
	}

	// Every first-time flag starts true.
	private bool GetIsFirst (string key)
	{
		if (!PreviewLabs.PlayerPrefs.HasKey (key)) {
			PreviewLabs.PlayerPrefs.SetBool (key, true, true);
		}
		return PreviewLabs.PlayerPrefs.GetBool (key);
	}

	public int GetGuideIndex ()
	{
		return GetInt (GUIDE_INDEX_KEY, 0);
	}

	/// <summary>
	/// A guide that is set starts from its first step.
	/// </summary>
	public void SetGuideIndex (int index)
	{
		PreviewLabs.PlayerPrefs.SetInt (GUIDE_INDEX_KEY, index, true);
		SetGuideStep (0);
	}

	public int GetGuideStep ()
	{
		return GetInt (GUIDE_STEP_KEY, 0);
	}

	public void SetGuideStep (int step)
	{
		PreviewLabs.PlayerPrefs.SetInt (GUIDE_STEP_KEY, step, true);
	}

	public void SetGuideStepToNext ()
	{
		// Read-then-write: on a fresh save GetGuideStep first stores 0, then 1 is written. The new
		// step is not checked against any guide's length.
		SetGuideStep (GetGuideStep () + 1);
	}

	public bool GetIsFirstEvent ()
	{
		return GetIsFirst (IS_FIRST_EVENT_KEY);
	}

	public void SetIsFirstEvent (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_EVENT_KEY, isFirst, true);
	}

	public bool GetIsFirstEventMarket ()
	{
		return GetIsFirst (IS_FIRST_EVENT_MARKET_KEY);
	}

	public void SetIsFirstEventMarket (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_EVENT_MARKET_KEY, isFirst, true);
	}

	public bool GetIsFirstFly ()
	{
		return GetIsFirst (IS_FIRST_FLY_KEY);
	}

	public void SetIsFirstFly (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_FLY_KEY, isFirst, true);
	}

	public bool GetIsFirstAelly ()
	{
		return GetIsFirst (IS_FIRST_AELLY_KEY);
	}

	public void SetIsFirstAelly (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_AELLY_KEY, isFirst, true);
	}

	public bool GetIsFirstPet ()
	{
		return GetIsFirst (IS_FIRST_PET_KEY);
	}

	public void SetIsFirstPet (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_PET_KEY, isFirst, true);
	}

	public bool GetIsFirstTail ()
	{
		return GetIsFirst (IS_FIRST_TAIL_KEY);
	}

	public void SetIsFirstTail (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_TAIL_KEY, isFirst, true);
	}

	public bool GetIsFirstTool ()
	{
		return GetIsFirst (IS_FIRST_TOOL_KEY);
	}

	public void SetIsFirstTool (bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool (IS_FIRST_TOOL_KEY, isFirst, true);
	}
}
