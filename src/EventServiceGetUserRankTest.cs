/*
 * Calls getUserRank with fixed arguments when the behaviour starts, and checks that the result's
 * count is 9 before logging a message.
 */
using UnityEngine;

public class EventServiceGetUserRankTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		EventServiceAsync service1 = new EventServiceAsync();
		service1.getUserRank(1,-1540856447,GetUserRankSuccess);
	}

	public void GetUserRankFailed(GetUserRankResult result){
		Assert.assertNull("getUserRank",result);
		Debug.Log("test failed complete");
	}

	public void GetUserRankSuccess(GetUserRankResult result){
		Assert.assertEquals("The count  is not equal to the atcual count",9,result.count);
		Debug.Log("test s complete");
	}
}
