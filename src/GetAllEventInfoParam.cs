/*
 * Request body for GET_ALL_EVENT_INFO, carrying only the event id.
 */
using UnityEngine;
using System;

[Serializable]
public class GetAllEventInfoParam : Serializable{

	public int eventId;

	public GetAllEventInfoParam(){

	}
}
