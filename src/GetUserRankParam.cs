/*
 * Request body for GET_USER_RANK, carrying the event and user ids.
 */
using UnityEngine;
using System;

[Serializable]
public class GetUserRankParam : Serializable{
	public int eventId;
	public int userId;
	public GetUserRankParam(){
		
	}
}
