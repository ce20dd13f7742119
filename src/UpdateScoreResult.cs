using UnityEngine;
using System;

/// <summary>
/// Reply to a score update, giving the user's rank in the event.
/// </summary>
[Serializable]
public class UpdateScoreResult : Serializable {

	public int userRank;

	public UpdateScoreResult(){

	}
}
