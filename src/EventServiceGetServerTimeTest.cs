using UnityEngine;
using System;

public class EventServiceGetServerTimeTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		new EventServiceAsync().getServerTime(GetServerTimeSuccess);
	}

	public void GetServerTimeSuccess(GetServerTimeResult result){
		// The server's date is compared with today's, as the reply comes after a delay and from another clock.
		Assert.assertEquals("The server Date  is not equal to the atcual server Date ",DateTime.Now.Date,result.nowTime.Date);
		Debug.Log("test s complete");
	}
}
