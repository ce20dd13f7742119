/*
 * Request body for GET_SERVER_TIME; its one int field stays 0 when sent.
 */
using UnityEngine;
using System;

[Serializable]
public class GetServerTimeParam : Serializable{
	public int nothing;
	public GetServerTimeParam(){
		
	}
}
