/*
 * Starts two join requests on separate service instances. The one with arguments 300 and 1 expects
 * a positive group id, and the one with 400 and 100000 expects a null result; each callback logs
 * after its check.
 */
using UnityEngine;

public class EventServiceJoinEventTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		EventServiceAsync service1 = new EventServiceAsync();
		EventServiceAsync service2 = new EventServiceAsync();
		service1.joinEvent(300,1,JoinEventSuccess);
		service2.joinEvent(400,100000,JoinEventFailed);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void JoinEventFailed(JoinEventResult result){
		Assert.assertNull("joinevent",result);
		Debug.Log("test complete");
	}
	
	public void JoinEventSuccess(JoinEventResult result){
		Assert.assertTrue("join event group id > 0",result.groupId>0);
		Debug.Log("test complete");
	}
}
