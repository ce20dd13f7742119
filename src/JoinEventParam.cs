/*
 * Request body for JOIN_EVENT, carrying the user and event ids.
 */
using UnityEngine;
using System;

[Serializable]
public class JoinEventParam : Serializable{

	public int userId;
	public int eventId;
	public JoinEventParam(){

	}

}
