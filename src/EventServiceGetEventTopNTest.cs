/*
 * Unity test component that, on Start, requests the top 50 of event 1 twice: as user 1 expecting a
 * full ranking, and as user 101 expecting a null reply.
 */
using UnityEngine;

public class EventServiceGetEventTopNTest : MonoBehaviour {

	public void GetEventTopNResultFailed (GetEventTopNResult result)
	{
		Assert.assertNull("EventTopN", result);
		Debug.Log ("test ailed complete");
	}
	
	public void GetEventTopNResultSuccess (GetEventTopNResult result)
	{
		
		// Entry i should carry 99 - i in its score, its stats and its user id, and be named "A" +
		// (99 - i). Entry 0 is 99 and "A99"; entry 49 is 50 and "A50".
		for(int i=0; i<50; i++){
			Assert.assertEquals ("This rank's score is not equal to the actual score", 1, result.rankList[i].eventId);
			Assert.assertEquals ("This rank's score is not equal to the actual score", 99-i, result.rankList[i].eventScore);
			Assert.assertEquals ("This rank's maxDist is not equal to the actual maxDist", 99-i, result.rankList[i].user.stats.maxDist);
			Assert.assertEquals ("This rank's maxScore is not equal to the actual maxScore", 99-i, result.rankList[i].user.stats.maxScore);
			Assert.assertEquals ("This rank's maxLevel is not equal to the actual maxLevel", 99-i, result.rankList[i].user.stats.maxLevel);
			Assert.assertEquals ("This rank's cardCount is not equal to the actual cardCount", 99-i, result.rankList[i].user.stats.cardCount);
			Assert.assertEquals ("This rank's maxStar is not equal to the actual maxStar", 99-i, result.rankList[i].user.stats.maxStar);
			Assert.assertEquals ("This rank's userId is not equal to the actual userId", 99-i, result.rankList[i].user.id);
			
			Assert.assertEquals ("This rank's userId is not equal to the actual userId","A"+(99-i), result.rankList[i].user.name);			
			
		}
		
		Debug.Log ("test Success complete");
	}
	// Use this for initialization
	void Start () {
		
		// Two separate service instances are used because one instance holds a single top-N
		// callback, and the second request would replace the first handler.
		new EventServiceAsync ().getEventTopN (1, 1, 50, this.GetEventTopNResultSuccess);
		new EventServiceAsync ().getEventTopN (101, 1, 50, this.GetEventTopNResultFailed);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
