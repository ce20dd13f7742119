using UnityEngine;
using System;

public class UserService:IUserService {
	private const string   USER_ID_KEY  = "USER_ID_KEY";

	public UserService()
	{

	}

	/// <summary>
	/// Gets the user id. If it is the first time for the user to use this app, create an id for him.
	/// </summary>
	/// <returns>The user identifier.</returns>
	public int  GetUserId()
	{
		// The id is made only when the key is absent, then saved with the third argument true, so
		// later calls and later runs return that same value.
		if(PreviewLabs.PlayerPrefs.HasKey(USER_ID_KEY))
		{
			return PreviewLabs.PlayerPrefs.GetInt(USER_ID_KEY);
		}
		else
		{
			int  userId = UnityEngine.Random.Range(0,Int32.MinValue); 
			PreviewLabs.PlayerPrefs.SetInt(USER_ID_KEY,userId,true);
			return userId;
		}

	}
}
