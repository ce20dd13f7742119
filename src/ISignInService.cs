/*
 * Sign-in contract: the monthly prize list, the month-change check, day counts and collecting
 * prizes.
 */
using System.Collections.Generic;

public interface ISignInService
{
	IList<SignInPrize> GetAllSignInPrize();
	void CheckMonthChange();
	int GetDaysOfCurrentMounth();
	int GetSignInTotalDay();
	void SetSignIn();
	void CollectSignPrize();
}
