using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Countdowns, daily amounts and total amounts by key, on the device clock. Registrations hold
/// for the run; the records themselves (a countdown's start, what is left of an amount and the
/// day it was counted for) are kept in PreviewLabs PlayerPrefs, each kind under its own prefix.
/// An unregistered key reads as 0.
/// </summary>
public class TimeService : ITimeService
{
	private static string COUNT_DOWN_KEY = "TIME_COUNT_DOWN_";
	private static string DAILY_AMOUNT_KEY = "TIME_DAILY_AMOUNT_";
	private static string DAILY_AMOUNT_OFFSET_KEY = "TIME_DAILY_AMOUNT_OFFSET_";
	private static string TOTAL_AMOUNT_KEY = "TIME_TOTAL_AMOUNT_";
	private static string DATE_KEY = "_DATE";

	// countdown durations in seconds
	private Dictionary<string, int> countDowns = new Dictionary<string, int> ();
	private Dictionary<string, int> dailyAmounts = new Dictionary<string, int> ();
	// count and offset (in hours) of each offset daily amount
	private Dictionary<string, int[]> dailyAmountOffSets = new Dictionary<string, int[]> ();

	public void RegisterCountDown (string key, int duration)
	{
		countDowns [key] = duration;
	}

	public void RegisterDailyAmount (string key, int count)
	{
		dailyAmounts [key] = count;
	}

	/// <summary>
	/// The day of an offset amount begins offSetTime hours after midnight.
	/// </summary>
	public void RegisterDailyAmountOffSet (string key, int count, int offSetTime)
	{
		dailyAmountOffSets [key] = new int[] {count, offSetTime};
	}

	public void RegisterTotalAmount (string key, int count)
	{
		if (!PreviewLabs.PlayerPrefs.HasKey (TOTAL_AMOUNT_KEY + key)) {
			PreviewLabs.PlayerPrefs.SetInt (TOTAL_AMOUNT_KEY + key, count, true);
		}
	}

	public void UnregisterCountDown (string key)
	{
		countDowns.Remove (key);
		PreviewLabs.PlayerPrefs.DeleteKey (COUNT_DOWN_KEY + key);
	}

	public void UnregisterDailyAmount (string key)
	{
		dailyAmounts.Remove (key);
		PreviewLabs.PlayerPrefs.DeleteKey (DAILY_AMOUNT_KEY + key);
		PreviewLabs.PlayerPrefs.DeleteKey (DAILY_AMOUNT_KEY + key + DATE_KEY);
	}

	public void UnregisterTotalAmount (string key)
	{
		PreviewLabs.PlayerPrefs.DeleteKey (TOTAL_AMOUNT_KEY + key);
	}

	/// <summary>
	/// Starts the countdown again from now.
	/// </summary>
	public void ResetCountDown (string key)
	{
		PreviewLabs.PlayerPrefs.SetString (COUNT_DOWN_KEY + key, DateTime.Now.ToString (), true);
	}

	DateTime GetCountDownStart (string key)
	{
		if (!PreviewLabs.PlayerPrefs.HasKey (COUNT_DOWN_KEY + key)) {
			ResetCountDown (key);
		}
		return Convert.ToDateTime (PreviewLabs.PlayerPrefs.GetString (COUNT_DOWN_KEY + key));
	}

	/// <summary>
	/// How many whole durations have passed since the countdown started. They are taken off, so
	/// the next call counts from the end of the last one.
	/// </summary>
	public int GetCountDownAmount (string key)
	{
		if (!countDowns.ContainsKey (key)) {
			return 0;
		}
		DateTime start = GetCountDownStart (key);
		int amount = (int)((DateTime.Now - start).TotalSeconds / countDowns [key]);
		if (amount <= 0) {
			return 0;
		}
		PreviewLabs.PlayerPrefs.SetString (COUNT_DOWN_KEY + key, start.AddSeconds (amount * countDowns [key]).ToString (), true);
		return amount;
	}

	/// <summary>
	/// Seconds left of the running duration; below 0 once it has passed and not been counted.
	/// </summary>
	public int GetCountDownRemainedDuration (string key)
	{
		if (!countDowns.ContainsKey (key)) {
			return 0;
		}
		return countDowns [key] - (int)(DateTime.Now - GetCountDownStart (key)).TotalSeconds;
	}

	/// <summary>
	/// What is left for the given day; on another day than the one saved, the full count.
	/// </summary>
	int GetAmountOfDay (string key, int count, DateTime day)
	{
		string dateKey = key + DATE_KEY;
		if (!PreviewLabs.PlayerPrefs.HasKey (dateKey) || Convert.ToDateTime (PreviewLabs.PlayerPrefs.GetString (dateKey)) != day) {
			PreviewLabs.PlayerPrefs.SetInt (key, count, true);
			PreviewLabs.PlayerPrefs.SetString (dateKey, day.ToString (), true);
		}
		return PreviewLabs.PlayerPrefs.GetInt (key);
	}

	void UseAmountOfDay (string key, int count, DateTime day)
	{
		int amount = GetAmountOfDay (key, count, day);
		if (amount > 0) {
			PreviewLabs.PlayerPrefs.SetInt (key, amount - 1, true);
		}
	}

	public int GetDailyAmount (string key)
	{
		if (!dailyAmounts.ContainsKey (key)) {
			return 0;
		}
		return GetAmountOfDay (DAILY_AMOUNT_KEY + key, dailyAmounts [key], DateTime.Now.Date);
	}

	public void UseDailyAmountCount (string key)
	{
		if (dailyAmounts.ContainsKey (key)) {
			UseAmountOfDay (DAILY_AMOUNT_KEY + key, dailyAmounts [key], DateTime.Now.Date);
		}
	}

	public int GetDailyAmountOffSet (string key)
	{
		if (!dailyAmountOffSets.ContainsKey (key)) {
			return 0;
		}
		int[] offSet = dailyAmountOffSets [key];
		return GetAmountOfDay (DAILY_AMOUNT_OFFSET_KEY + key, offSet [0], DateTime.Now.AddHours (-offSet [1]).Date);
	}

	public void UseDailyAmountCountOffSet (string key)
	{
		if (dailyAmountOffSets.ContainsKey (key)) {
			int[] offSet = dailyAmountOffSets [key];
			UseAmountOfDay (DAILY_AMOUNT_OFFSET_KEY + key, offSet [0], DateTime.Now.AddHours (-offSet [1]).Date);
		}
	}

	public int GetTotalAmount (string key)
	{
		return PreviewLabs.PlayerPrefs.HasKey (TOTAL_AMOUNT_KEY + key) ? PreviewLabs.PlayerPrefs.GetInt (TOTAL_AMOUNT_KEY + key) : 0;
	}

	public void UseTotalAmountCount (string key)
	{
		int amount = GetTotalAmount (key);
		if (amount > 0) {
			PreviewLabs.PlayerPrefs.SetInt (TOTAL_AMOUNT_KEY + key, amount - 1, true);
		}
	}
}
