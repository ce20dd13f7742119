using UnityEngine;
using System;

/// <summary>
/// Request body for the top N ranked entries of one event.
/// </summary>
[Serializable]
public class GetEventTopNParam:Serializable {

	public int userId;
	public int eventId;
	/// <summary>
	/// The number of leading ranks to return; the test asks for 50.
	/// </summary>
	public int topN; // refers to the top N ranks

	public GetEventTopNParam() {

	}
}
