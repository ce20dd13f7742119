/*
 * Tracks a monthly daily sign-in count and pays a prize for each day. LoadSignInPrize reads a text
 * resource into a prize list, one prize per row after the header row. CheckMonthChange resets the
 * stored month and count when the calendar month changes. SetSignIn adds one day when the time
 * service still has a daily allowance under the completion key. CollectSignPrize then pays the
 * prize at that count, so the prizes must be loaded first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class SignInService : ISignInService {
	
	public static string			SIGN_IN_IS_COMPLETE_KEY =   "SIGN_IN_IS_COMPLETE_KEY";
	public static string			SIGN_IN_TOTAL_DAY_KEY =     "SIGN_IN_TOTAL_DAY_KEY";
	public static string			SIGN_IN_MONTH_KEY =     	"SIGN_IN_MONTH_KEY";
	
	private TextAsset				allSignInPrizeTextData;
	private IList<SignInPrize>		allSignInPrize;
	
	public void LoadSignInPrize() {
		allSignInPrize = new List<SignInPrize>();

		allSignInPrizeTextData = (TextAsset)Resources.Load(@"SignInList");
		string[] RowData = allSignInPrizeTextData.text.Split('\n');
		int dataCount = 0;
		// The length of the first empty row decides dataCount: with rows "header", "a 1", "" the
		// result is 3, and the second loop stops at that empty row anyway.
		for (int i = 0 ; i < RowData.Length; i++) {
			if (RowData[i].Length == 0) {
				dataCount = i + 1;
				break;
			}
			dataCount = RowData.Length;
		}
		
		// Row 0 is a header row and is skipped.
		for (int i = 1 ; i < dataCount; i++) {
			SignInPrize		prize = new SignInPrize();
			if (RowData[i].Trim().Length == 0) 
				break;
			string[] ColumnData = RowData[i].Split('\t',' ');
			ColumnData = DeleteStringBlank.DeleteBlank(ColumnData);

			string prizeTypeNumber = ColumnData[0];
			prize.prizeTypeNumber = prizeTypeNumber;

			int count = int.Parse(ColumnData[1]);
			prize.count = count;

			allSignInPrize.Add(prize);
		}
	}
	
	public IList<SignInPrize> GetAllSignInPrize() {
		return allSignInPrize;
	}
	
	public int GetDaysOfCurrentMounth() {
		DateTime date = System.DateTime.Now;
		int days = DateTime.DaysInMonth(date.Year, date.Month);
		return days;
	}
	
	public int GetSignInTotalDay() {
		if ( PreviewLabs.PlayerPrefs.HasKey(SIGN_IN_TOTAL_DAY_KEY) == false ) 
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, 0, true);
		
		return PreviewLabs.PlayerPrefs.GetInt(SIGN_IN_TOTAL_DAY_KEY);
	}
	
	public void SetSignIn() {
		// Using up the daily allowance after adding one means a second call on the same day adds
		// nothing.
		if ( ServiceFactory.SharedFactory.GetTimeService().GetDailyAmount(SIGN_IN_IS_COMPLETE_KEY) > 0) {
			int sginInTotalDay = GetSignInTotalDay();			
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, sginInTotalDay + 1, true);
			ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCount(SIGN_IN_IS_COMPLETE_KEY);	
		}
	}
	
	public void CheckMonthChange() {
		DateTime date = System.DateTime.Now;
		
		if ( PreviewLabs.PlayerPrefs.HasKey(SIGN_IN_MONTH_KEY) == false )
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_MONTH_KEY, date.Month, true);
		
		int mounth = PreviewLabs.PlayerPrefs.GetInt(SIGN_IN_MONTH_KEY);
		
		if ( mounth != date.Month ) {
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_MONTH_KEY, date.Month, true);
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_IS_COMPLETE_KEY, 0, true);
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY, 0, true);
		}
		
	}
	
	public void CollectSignPrize() {
		// Day 1 maps to index 0, so this needs a count from 1 up to the number of loaded prizes.
		SignInPrize prize = GetAllSignInPrize()[GetSignInTotalDay() - 1];
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(prize.prizeTypeNumber, prize.count);
	}
	
}
