/*
 * Unity test component that requests the active event list on Start and expects exactly 2 events;
 * the failure handler expects a null result instead.
 */
using UnityEngine;

public class EventServiceGetActiveEventInfoListTest : MonoBehaviour {
	
	/// <summary>
	/// Expects null, the value OnResult passes for an empty reply.
	/// </summary>
	public void GetActiveEventInfoListResultFailed (GetActiveEventInfoListResult result)
	{
		Assert.assertNull ("GetActiveEventInfoList", result);
		Debug.Log ("test failed complete");
		
	}
	
	public void GetActiveEventInfoListResultSuccess (GetActiveEventInfoListResult result)
	{
		Assert.assertEquals ("The listCount  is not equal to the actual listCount ", 2, result.eventList.Count);
		Debug.Log ("test Success complete");
		
	}
	
	// Use this for initialization
	void Start () {
		new EventServiceAsync ().getActiveEventInfoList (this.GetActiveEventInfoListResultSuccess);
	}
	

}
