/*
 * Request body for GET_ACTIVE_EVENT_INFO_LIST; its one int field is never set, so it goes out as
 * 0.
 */
using UnityEngine;
using System;

[Serializable]
public class GetActiveEventInfoListParam : Serializable{
	public int nothing;
	public GetActiveEventInfoListParam(){
		
	}
}
