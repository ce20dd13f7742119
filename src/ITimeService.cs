/*
 * Declares a string-keyed service with three record kinds: countdowns, daily amounts and total
 * amounts. Each kind can be registered, used or read by key, and daily amounts also have an offset
 * variant.
 */
using UnityEngine;
public interface ITimeService
{

	//countDown type
	void RegisterCountDown(string key, int duration);
	
	//dailyamount type
	void RegisterDailyAmount(string key, int count);
	void UseDailyAmountCount(string key);

	//total type
	void RegisterTotalAmount(string key, int count);
	void UseTotalAmountCount(string key);

	//unregister
	void UnregisterCountDown(string key);
	void UnregisterDailyAmount(string key);
	void UnregisterTotalAmount(string key);
	void ResetCountDown(string key);

	// daily amount offset
	void RegisterDailyAmountOffSet(string key, int count, int offSetTime);
	void UseDailyAmountCountOffSet(string key);

	//get records
	int GetCountDownAmount(string key);
	/// <summary>
	/// This returns the remaining duration, while GetCountDownAmount returns a count.
	/// </summary>
	int GetCountDownRemainedDuration(string key);
	
	int GetDailyAmount(string key);
	int GetDailyAmountOffSet(string key);
	
	int GetTotalAmount(string key);
}
