using UnityEngine;
using System;

/// <summary>
/// The player's purse, stamina, free draws, scores, sound settings and challenge balls, kept in
/// PreviewLabs PlayerPrefs. A value never saved reads as its default and is saved then.
/// </summary>
public class UserInfoService : IUserInfoService
{
	public static string CD_STRENGTH_KEY = "CD_STRENGTH_KEY";
	public static string COST_COIN_PET_COUNT_KEY = "COST_COIN_PET_COUNT_KEY";
	public static string COST_DIAMOND_PET_COUNT_KEY = "COST_DIAMOND_PET_COUNT_KEY";
	private static string COIN_COUNT_KEY = "COIN_COUNT_KEY";
	private static string DIAMOND_COUNT_KEY = "DIAMOND_COUNT_KEY";
	private static string EVENT_COIN_COUNT_KEY = "EVENT_COIN_COUNT_KEY";
	private static string STRENGTH_COUNT_KEY = "STRENGTH_COUNT_KEY";
	private static string FREE_COIN_CARD_COUNT_KEY = "FREE_COIN_CARD_COUNT_KEY";
	private static string FREE_DIAMOND_CARD_COUNT_KEY = "FREE_DIAMOND_CARD_COUNT_KEY";
	private static string FREE_COIN_PET_COUNT_KEY = "FREE_COIN_PET_COUNT_KEY";
	private static string FREE_DIAMOND_PET_COUNT_KEY = "FREE_DIAMOND_PET_COUNT_KEY";
	private static string LAST_SCORE_MULTIPLIER_KEY = "LAST_SCORE_MULTIPLIER_KEY";
	private static string LATEST_SCORE_KEY = "LATEST_SCORE_KEY";
	private static string MAX_SCORE_KEY = "MAX_SCORE_KEY";
	private static string LAST_GAME_GAIN_COIN_KEY = "LAST_GAME_GAIN_COIN_KEY";
	private static string MUSIC_STATUS_KEY = "MUSIC_STATUS_KEY";
	private static string AUDIO_STATUS_KEY = "AUDIO_STATUS_KEY";
	private static string SOLTS_KEY = "SOLTS_KEY";
	private static string CHALLANGE_BALL_COUNT_KEY = "CHALLANGE_BALL_COUNT_KEY";
	private static string CHALLANGE_BALL_RATE_KEY = "CHALLANGE_BALL_RATE_KEY";
	private static string LAST_CHALLANGE_BALL_COOL_DOWN_KEY = "LAST_CHALLANGE_BALL_COOL_DOWN_KEY";

	// Stamina refills one drop per STRENGTH_COOL_DOWN seconds up to MAX_STRENGTH (UIStaminaControl
	// shows "MAX" at 5); rewards and purchases may go above it.
	public const int MAX_STRENGTH = 5;
	public const int STRENGTH_COOL_DOWN = 300;
	// Paid pet draws per day; the day turns at 10:00 (MarketPetController shows "today" before 10).
	public const int COST_PET_DAILY_COUNT = 3;
	public const int COST_PET_REFRESH_HOUR = 10;
	// One challenge ball fills in this many seconds.
	public const int CHALLANGE_BALL_COOL_DOWN = 1800;

	private static UserInfoService _sharedInstance;

	public static UserInfoService SharedUserInfoService
	{
		get
		{
			if (_sharedInstance == null) {
				_sharedInstance = new UserInfoService ();
			}
			return _sharedInstance;
		}
	}

	private int GetInt (string key, int defaultValue)
	{
		if (!PreviewLabs.PlayerPrefs.HasKey (key)) {
			PreviewLabs.PlayerPrefs.SetInt (key, defaultValue, true);
		}
		return PreviewLabs.PlayerPrefs.GetInt (key);
	}

	private void AddInt (string key, int delta, bool isSave)
	{
		PreviewLabs.PlayerPrefs.SetInt (key, GetInt (key, 0) + delta, isSave);
	}

	// Floats are kept as text, since the store holds ints, bools and strings.
	private float GetFloat (string key)
	{
		return PreviewLabs.PlayerPrefs.HasKey (key) ? float.Parse (PreviewLabs.PlayerPrefs.GetString (key)) : 0;
	}

	public int GetCoinCount ()
	{
		return GetInt (COIN_COUNT_KEY, 0);
	}

	public void AddCoinCount (int delta)
	{
		AddInt (COIN_COUNT_KEY, delta, true);
	}

	public int GetDiamondCount ()
	{
		return GetInt (DIAMOND_COUNT_KEY, 0);
	}

	public void AddDiamondCount (int delta)
	{
		AddInt (DIAMOND_COUNT_KEY, delta, true);
	}

	public int GetEventCoinCount ()
	{
		return GetInt (EVENT_COIN_COUNT_KEY, 0);
	}

	public void AddEventCoinCount (int delta)
	{
		AddInt (EVENT_COIN_COUNT_KEY, delta, true);
	}

	/// <summary>
	/// Below MAX_STRENGTH, each CD_STRENGTH_KEY countdown passed since it was last reset gives one
	/// drop, up to MAX_STRENGTH.
	/// </summary>
	void CheckAndInitializeStrength ()
	{
		int count = GetInt (STRENGTH_COUNT_KEY, MAX_STRENGTH);
		if (count < MAX_STRENGTH) {
			int refill = ServiceFactory.SharedFactory.GetTimeService ().GetCountDownAmount (CD_STRENGTH_KEY);
			if (refill > 0) {
				PreviewLabs.PlayerPrefs.SetInt (STRENGTH_COUNT_KEY, Math.Min (MAX_STRENGTH, count + refill), true);
			}
		}
	}

	public int GetStrengthCount ()
	{
		CheckAndInitializeStrength ();
		return PreviewLabs.PlayerPrefs.GetInt (STRENGTH_COUNT_KEY);
	}

	public void AddStrengthCount (int delta, bool isSave)
	{
		CheckAndInitializeStrength ();
		AddInt (STRENGTH_COUNT_KEY, delta, isSave);
	}

	public int GetFreeCoinCardCount ()
	{
		return GetInt (FREE_COIN_CARD_COUNT_KEY, 0);
	}

	public void AddFreeCoinCardCount (int delta, bool isSave)
	{
		AddInt (FREE_COIN_CARD_COUNT_KEY, delta, isSave);
	}

	public int GetFreeDiamondCardCount ()
	{
		return GetInt (FREE_DIAMOND_CARD_COUNT_KEY, 0);
	}

	public void AddFreeDiamondCardCount (int delta, bool isSave)
	{
		AddInt (FREE_DIAMOND_CARD_COUNT_KEY, delta, isSave);
	}

	public int GetFreeCoinPetCount ()
	{
		return GetInt (FREE_COIN_PET_COUNT_KEY, 0);
	}

	public void AddFreeCoinPetCount (int delta, bool isSave)
	{
		AddInt (FREE_COIN_PET_COUNT_KEY, delta, isSave);
	}

	public void ReduceFreeCoinPetCount ()
	{
		AddInt (FREE_COIN_PET_COUNT_KEY, -1, true);
	}

	public int GetFreeDiamondPetCount ()
	{
		return GetInt (FREE_DIAMOND_PET_COUNT_KEY, 0);
	}

	public void AddFreeDiamondPetCount (int delta, bool isSave)
	{
		AddInt (FREE_DIAMOND_PET_COUNT_KEY, delta, isSave);
	}

	public void ReduceFreeDiamondPetCount ()
	{
		AddInt (FREE_DIAMOND_PET_COUNT_KEY, -1, true);
	}

	public int GetCostCoinCardPrice ()
	{
		return 5000;
	}

	// The "ten times" buttons draw five cards (MarketCardController), at five single prices.
	public int GetTenTimesCostCoinCardPrice ()
	{
		return GetCostCoinCardPrice () * 5;
	}

	public int GetCostDiamondCardPrice ()
	{
		return 100;
	}

	public int GetTenTimesCostDiamondCardPrice ()
	{
		return GetCostDiamondCardPrice () * 5;
	}

	// The same prices MarketPetController writes on its paid buttons.
	public int GetCostCoinPetPrice ()
	{
		return 18888;
	}

	public int GetCostDiamondPetPrice ()
	{
		return 688;
	}

	/// <summary>
	/// The team's cards plus the badge rank, the pet in use and the tail in use.
	/// </summary>
	public float GetBaseScoreMultiplier ()
	{
		ServiceFactory factory = ServiceFactory.SharedFactory;
		float multiplier = factory.GetLineUpService ().GetTeamScoreMultiplier ();
		multiplier += factory.GetBadgeService ().GetBadgeScoreMultiple (factory.GetBadgeService ().GetBadgeLevel ());
		Pet pet = factory.GetPetDataService ().GetUsedPet ();
		if (pet != null) {
			multiplier += factory.GetGameDataService ().GetPetScoreMultiplier (pet.quality, pet.level);
		}
		Tail tail = factory.GetTailService ().GetUsedTail ();
		if (tail != null) {
			multiplier += factory.GetGameDataService ().GetTailScoreMultiplyValue (tail.topLevel, tail.level);
		}
		return multiplier;
	}

	/// <summary>
	/// True when the base multiplier differs from the one last shown (SetLastScoreMultiplier).
	/// </summary>
	public bool GetScoreMultiplierIsChange ()
	{
		return GetBaseScoreMultiplier () != GetFloat (LAST_SCORE_MULTIPLIER_KEY);
	}

	public void SetLastScoreMultiplier (float scoreMultiplier)
	{
		PreviewLabs.PlayerPrefs.SetString (LAST_SCORE_MULTIPLIER_KEY, scoreMultiplier.ToString (), true);
	}

	public int GetLatestScore ()
	{
		return GetInt (LATEST_SCORE_KEY, 0);
	}

	public void SetLatestScore (int score)
	{
		PreviewLabs.PlayerPrefs.SetInt (LATEST_SCORE_KEY, score, true);
	}

	public int GetMaxScore ()
	{
		return GetInt (MAX_SCORE_KEY, 0);
	}

	/// <summary>
	/// ResultControl hands in every run's score; only a higher one is kept.
	/// </summary>
	public void SetMaxScore (int score)
	{
		if (score > GetMaxScore ()) {
			PreviewLabs.PlayerPrefs.SetInt (MAX_SCORE_KEY, score, true);
		}
	}

	public int GetLastGameGainCion ()
	{
		return GetInt (LAST_GAME_GAIN_COIN_KEY, 0);
	}

	public void SetLastGameGainCion (int coin)
	{
		PreviewLabs.PlayerPrefs.SetInt (LAST_GAME_GAIN_COIN_KEY, coin, true);
	}

	// 1 on, 0 off.
	public int GetMusicStutas ()
	{
		return GetInt (MUSIC_STATUS_KEY, 1);
	}

	public void SetMusicStutas (int status)
	{
		PreviewLabs.PlayerPrefs.SetInt (MUSIC_STATUS_KEY, status, true);
	}

	public int GetAudioStutas ()
	{
		return GetInt (AUDIO_STATUS_KEY, 1);
	}

	public void SetAudioStutas (int status)
	{
		PreviewLabs.PlayerPrefs.SetInt (AUDIO_STATUS_KEY, status, true);
	}

	/// <summary>
	/// SOLTS_KEY holds one bit per unlocked slot, so with no key every slot is locked.
	/// </summary>
	public bool IsSlotLocked (int slot)
	{
		return (GetInt (SOLTS_KEY, 0) & (1 << slot)) == 0;
	}

	public void SetSlotLocked (int slot, bool isLocked)
	{
		int unlocked = GetInt (SOLTS_KEY, 0);
		unlocked = isLocked ? unlocked & ~(1 << slot) : unlocked | (1 << slot);
		PreviewLabs.PlayerPrefs.SetInt (SOLTS_KEY, unlocked, true);
	}

	public int GetChallangeBallCount ()
	{
		return GetInt (CHALLANGE_BALL_COUNT_KEY, 2);
	}

	public void SetChallangeBallCount (int count)
	{
		PreviewLabs.PlayerPrefs.SetInt (CHALLANGE_BALL_COUNT_KEY, count, true);
	}

	public void AddChallengeBallCount (int delta)
	{
		SetChallangeBallCount (GetChallangeBallCount () + delta);
	}

	/// <summary>
	/// The saved part of a ball plus what has filled since the last cool-down began.
	/// </summary>
	public float GetChallangeBallRate ()
	{
		float rate = GetFloat (CHALLANGE_BALL_RATE_KEY);
		if (PreviewLabs.PlayerPrefs.HasKey (LAST_CHALLANGE_BALL_COOL_DOWN_KEY)) {
			DateTime coolDown = Convert.ToDateTime (PreviewLabs.PlayerPrefs.GetString (LAST_CHALLANGE_BALL_COOL_DOWN_KEY));
			rate += (float)(DateTime.Now - coolDown).TotalSeconds / CHALLANGE_BALL_COOL_DOWN;
		}
		return rate;
	}

	public void SetChallangeBallRate (float rate)
	{
		PreviewLabs.PlayerPrefs.SetString (CHALLANGE_BALL_RATE_KEY, rate.ToString (), true);
	}

	public void SetLastChallangeBallCoolDown (string coolDown)
	{
		PreviewLabs.PlayerPrefs.SetString (LAST_CHALLANGE_BALL_COOL_DOWN_KEY, coolDown, true);
	}
}
