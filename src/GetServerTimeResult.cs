/*
 * Deserialized reply to GET_SERVER_TIME, carrying a single DateTime value.
 */
using UnityEngine;
using System;

[Serializable]
public class GetServerTimeResult : Serializable{
	public DateTime nowTime;
	public GetServerTimeResult(){
		
	}
}
