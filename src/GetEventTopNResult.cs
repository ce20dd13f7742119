/*
 * Deserialized reply to GET_EVENT_TOPN, holding ranking entries in the order received.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


[Serializable]
public class GetEventTopNResult: Serializable {

	public IList<EventRank> rankList;

	public GetEventTopNResult(){

	}
}
