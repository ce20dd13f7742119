using UnityEngine;
using System;

public class EventServiceGetServerTimeTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		new EventServiceAsync().getServerTime(GetServerTimeSuccess);
	}

	public void GetServerTimeSuccess(GetServerTimeResult result){
		// This passes only if the server time equals the local DateTime.Now exactly, so any clock
		// difference or delay fails it.
		Assert.assertEquals("The server Date  is not equal to the atcual server Date ",DateTime.Now,result.nowTime);
		Debug.Log("test s complete");
	}
}
