/*
 * Request body for GET_RANK, carrying the user and event ids.
 */
using UnityEngine;
using System;

[Serializable]
public class GetRankParam: Serializable {

	public int userId;

	public int eventId;

	public GetRankParam(){
		
	}
}
