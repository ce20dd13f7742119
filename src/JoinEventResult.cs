/*
 * Deserialized reply to JOIN_EVENT, holding a single int groupId.
 */
using UnityEngine;

using System;

[Serializable]
public class JoinEventResult: Serializable {

	public int groupId;

	public JoinEventResult(){

	}
}
