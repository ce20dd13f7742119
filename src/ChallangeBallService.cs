/*
 * Returns two challenge balls whose fill comes from the energy rate and ball count kept in
 * UserInfoService, and writes updated values back. Below two total balls and not new, it fills
 * whole balls first and puts the fraction on the next one; otherwise it stores two full balls,
 * zero rate and a fresh cooldown time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallangeBallService:IChallangeBallService
{
  public ChallangeBallService()
  {
  }
  public IList<ChallangeBall> GetChallangeBalls(int id,bool isNewBool)
  {
		Debug.Log(" 进了这里喵？"+isNewBool);
		float rate = UserInfoService.SharedUserInfoService.GetChallangeBallRate();
		Debug.Log(rate+"挑战球能量百分比");
	
		// A rate above 1 restarts the cooldown and keeps only the fraction, e.g. 1.4 becomes 0.4.
		if (rate > 1) {
			Debug.Log(" 进了这里喵？");
			UserInfoService.SharedUserInfoService.SetLastChallangeBallCoolDown(DateTime.Now.ToString());

			UserInfoService.SharedUserInfoService.SetChallangeBallRate(rate - (int)rate);
		}
		IList<ChallangeBall> challangeBalls=new List<ChallangeBall>();

		int ballnumber = 2;
		int count = UserInfoService.SharedUserInfoService.GetChallangeBallCount();

		if (ballnumber > (int)(count + rate) && !isNewBool) {
			UserInfoService.SharedUserInfoService.SetChallangeBallCount((int)(count + rate));

			// Count 1 and rate 0.3 give 1.3, so the balls are 1 and 0.3; with 0.5 the balls are
			// 0.5 and 0.
			float count_number = (count + rate);
			for(int i=0;i<ballnumber;i++)
			{
				ChallangeBall challangeball=new ChallangeBall();
				if(count_number>=1)
				{	
					challangeball.percentage=1;
					count_number--;
				}
				else if(count_number<1 && count_number>0)
				{	
					challangeball.percentage=count_number;
					count_number--;
				}
				else
				{
					challangeball.percentage=0;
				}
				challangeBalls.Add(challangeball);
			}
			return challangeBalls;
		}
		else {

			UserInfoService.SharedUserInfoService.SetLastChallangeBallCoolDown (DateTime.Now.ToString ());

			UserInfoService.SharedUserInfoService.SetChallangeBallRate (0);
			UserInfoService.SharedUserInfoService.SetChallangeBallCount (ballnumber);
			for (int i = 0; i < ballnumber; i++) {
				ChallangeBall challangeball = new ChallangeBall ();
				challangeball.percentage = 1;
				challangeBalls.Add (challangeball);
			}
			return challangeBalls;
		}

  }
}
