/*
 * Checks the save-backed services directly, without building any level: coins and diamonds,
 * stamina and its refill countdown, daily amounts and the guide position. Each test resets the
 * engine and points persistentDataPath at a new temporary folder, so saves never mix between
 * tests. Some tests rewrite the stored time strings to fake elapsed time or a past date.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.IO;
using Xunit;

public class ServiceTests
{
	static string FreshSave()
	{
		UnityEngine.Engine.Reset();
		// The GUID in the folder name gives every test an empty save of its own.
		string dir = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid().ToString("N"));
		UnityEngine.Application.persistentDataPath = dir;
		return dir;
	}

	// Points the store elsewhere and back, so it is read again from the file.
	static void Reload(string dir)
	{
		PreviewLabs.PlayerPrefs.Flush();
		UnityEngine.Application.persistentDataPath = dir + "-other";
		// The read made while the other path is set makes the store switch files; the key only
		// serves to cause that read.
		PreviewLabs.PlayerPrefs.HasKey("x");
		UnityEngine.Application.persistentDataPath = dir;
	}

	[Fact]
	public void CoinsAndDiamondsAddAndPersist()
	{
		string dir = FreshSave();
		IUserInfoService info = ServiceFactory.SharedFactory.GetUserInfoService();
		info.AddCoinCount(100);
		info.AddCoinCount(-40);
		info.AddDiamondCount(30);
		Reload(dir);
		Assert.Equal(60, info.GetCoinCount());
		Assert.Equal(30, info.GetDiamondCount());
	}

	[Fact]
	public void StaminaIsSpentAndTheCountdownRefillsIt()
	{
		FreshSave();
		IUserInfoService info = ServiceFactory.SharedFactory.GetUserInfoService();
		ITimeService time = ServiceFactory.SharedFactory.GetTimeService();
		Assert.Equal(5, info.GetStrengthCount());
		info.AddStrengthCount(-2, true);
		time.ResetCountDown(UserInfoService.CD_STRENGTH_KEY);
		Assert.Equal(3, info.GetStrengthCount());
		// one cool-down and 10 s more have passed since the reset
		DateTime start = DateTime.Now.AddSeconds(-(UserInfoService.STRENGTH_COOL_DOWN + 10));
		// Backdating the stored start by one cool-down plus 10 s should add exactly one stamina,
		// from 3 to 4, and leave about a cool-down minus 10 s on the clock. The window of minus 12
		// to minus 9 s allows for rounding and a slow test run.
		PreviewLabs.PlayerPrefs.SetString("TIME_COUNT_DOWN_" + UserInfoService.CD_STRENGTH_KEY, start.ToString(), true);
		Assert.Equal(4, info.GetStrengthCount());
		int left = time.GetCountDownRemainedDuration(UserInfoService.CD_STRENGTH_KEY);
		Assert.InRange(left, UserInfoService.STRENGTH_COOL_DOWN - 12, UserInfoService.STRENGTH_COOL_DOWN - 9);
	}

	[Fact]
	public void DailyAmountRenewsOnANewDay()
	{
		FreshSave();
		ITimeService time = ServiceFactory.SharedFactory.GetTimeService();
		string key = SignInService.SIGN_IN_IS_COMPLETE_KEY;
		Assert.Equal(1, time.GetDailyAmount(key));
		time.UseDailyAmountCount(key);
		Assert.Equal(0, time.GetDailyAmount(key));
		// Moving the stored date to yesterday makes the spent amount renew, from 0 back to 1.
		PreviewLabs.PlayerPrefs.SetString("TIME_DAILY_AMOUNT_" + key + "_DATE", DateTime.Now.Date.AddDays(-1).ToString(), true);
		Assert.Equal(1, time.GetDailyAmount(key));
	}

	[Fact]
	public void GuideIndexPersists()
	{
		string dir = FreshSave();
		IGuideService guide = ServiceFactory.SharedFactory.GetGuideService();
		Assert.Equal(0, guide.GetGuideIndex());
		guide.SetGuideIndex(15);
		guide.SetGuideStepToNext();
		Reload(dir);
		Assert.Equal(15, guide.GetGuideIndex());
		Assert.Equal(1, guide.GetGuideStep());
	}

}
