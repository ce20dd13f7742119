/*
 * Deserialized reply to GET_ACTIVE_EVENT_INFO_LIST, holding the events as EventInfo entries.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class GetActiveEventInfoListResult : Serializable{
	public IList<EventInfo> eventList;
	public GetActiveEventInfoListResult(){
		
	}
}
