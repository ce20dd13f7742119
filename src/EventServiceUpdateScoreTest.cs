/*
 * Unity test behaviour that, on Start, sends one score update for event 1 and user 1 through
 * EventServiceAsync and checks that the returned userRank is 1; only the success callback is
 * passed to the call.
 */
using UnityEngine;

public class EventServiceUpdateScoreTest : MonoBehaviour {

	public void UpdateScoreResultFailed(UpdateScoreResult result){
		// The failed case expects the result object to be null.
		Assert.assertNull("UpdateScore",result);
		Debug.Log("test Failed complete");
	}
	public void UpdateScoreResultSuccess(UpdateScoreResult result){
		Assert.assertEquals("userRank is not equal to actual userRank",1, result.userRank);
		Debug.Log("test success complete");
	}

	// Use this for initialization
	void Start () {
		UpdateScoreParam param = new UpdateScoreParam();
		param.eventId = 1;
		param.userId = 1;
		param.score = 1000;
		param.scoreMultiple = 1.0f;
		param.member1 = 0;
		param.member2 = 1;
		param.member3 = 2;
		param.member4 = -1;
		OnUpdateScore onSuccess = new OnUpdateScore (UpdateScoreResultSuccess);
		EventServiceAsync service = new EventServiceAsync();
		service.updateScore(param,onSuccess);
	}
}
