/*
 * Deserialized reply to GET_USER_RANK, holding a single int count.
 */
using UnityEngine;
using System;

[Serializable]
public class GetUserRankResult : Serializable{
	public int count;
	public GetUserRankResult(){
		
	}
}
