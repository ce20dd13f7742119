/*
 * Starts two rank lookups when the behaviour starts, each on its own EventServiceAsync instance
 * and each with its own callback that checks the reply. The first passes 100 and 1 and expects the
 * caller's own entry plus fifty entries above and fifty below, all following one score-derived
 * pattern. The second passes 50 and 2 and expects a null result. Each callback logs a message
 * after its checks.
 */
using UnityEngine;

public class EventServiceGetRankTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		EventServiceAsync service1 = new EventServiceAsync();
		// The arguments 100 and 1 match the score and event id that GotRankResultSuccess expects
		// to find in userSelf.
		service1.getRank(100,1,GotRankResultSuccess);
		EventServiceAsync service2 = new EventServiceAsync();
		// A separate instance is used, and GotRankResultFailed expects null back for these
		// arguments.
		service2.getRank(50,2,GotRankResultFailed);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void GotRankResultFailed(NearByRank near){
		Assert.assertNull("nearbyrank",near);
		Debug.Log("test complete");
	}

	/// <summary>
	/// The expected reply follows one pattern: every numeric stat and the id of a user equal that
	/// user's score, and the name is "A" followed by it. The caller at score 100 therefore has id
	/// 100 and name "A100".
	/// </summary>
	public void GotRankResultSuccess(NearByRank near){
		Assert.assertEquals("This rank's event id is not equal to the actual event id",1,near.userSelf.eventId);
		Assert.assertEquals("This rank's score is not equal to the actual score",100,near.userSelf.eventScore);
		Assert.assertEquals("This rank's maxDist is not equal to the actual maxDist",100,near.userSelf.user.stats.maxDist);
		Assert.assertEquals("This rank's maxScore is not equal to the actual maxScore",100,near.userSelf.user.stats.maxScore);
		Assert.assertEquals("This rank's maxLevel is not equal to the actual maxLevel",100,near.userSelf.user.stats.maxLevel);		
		Assert.assertEquals("This rank's cardCount is not equal to the actual cardCount",100,near.userSelf.user.stats.cardCount);		
		Assert.assertEquals("This rank's maxStar is not equal to the actual maxStar",100,near.userSelf.user.stats.maxStar);		
		Assert.assertEquals("This rank's userId is not equal to the actual userId",100,near.userSelf.user.id);		
		Assert.assertEquals("This rank's userNmae is not equal to the actual userName","A"+100,near.userSelf.user.name);		

		// higherRanks[i] is expected at score 101+i, so index 0 holds the nearest higher score,
		// 101, and index 49 holds 150; only the first 50 entries are checked.
		for(int i=0;i<50;i++){
			Assert.assertEquals("This rank's score is not equal to the actual score",1,near.higherRanks[i].eventId);
			Assert.assertEquals("This rank's score is not equal to the actual score",101+i,near.higherRanks[i].eventScore);
			Assert.assertEquals("This rank's maxDist is not equal to the actual maxDist",101+i,near.higherRanks[i].user.stats.maxDist);
			Assert.assertEquals("This rank's maxScore is not equal to the actual maxScore",101+i,near.higherRanks[i].user.stats.maxScore);
			Assert.assertEquals("This rank's maxLevel is not equal to the actual maxLevel",101+i,near.higherRanks[i].user.stats.maxLevel);		
			Assert.assertEquals("This rank's cardCount is not equal to the actual cardCount",101+i,near.higherRanks[i].user.stats.cardCount);		
			Assert.assertEquals("This rank's maxStar is not equal to the actual maxStar",101+i,near.higherRanks[i].user.stats.maxStar);		
			Assert.assertEquals("This rank's userId is not equal to the actual userId",101+i,near.higherRanks[i].user.id);		
			Assert.assertEquals("This rank's userId is not equal to the actual userId","A"+(101+i),near.higherRanks[i].user.name);		
		}	
		// lowerRanks runs the other way: index 0 is expected at 99 and index 49 at 50, so the
		// checked scores cover 50 to 150 with no gaps around the caller.
		for(int i=0;i<50;i++){
			Assert.assertEquals("This rank's score is not equal to the actual score",1,near.lowerRanks[i].eventId);
			Assert.assertEquals("This rank's score is not equal to the actual score",99-i,near.lowerRanks[i].eventScore);
			Assert.assertEquals("This rank's maxDist is not equal to the actual maxDist",99-i,near.lowerRanks[i].user.stats.maxDist);
			Assert.assertEquals("This rank's maxScore is not equal to the actual maxScore",99-i,near.lowerRanks[i].user.stats.maxScore);
			Assert.assertEquals("This rank's maxLevel is not equal to the actual maxLevel",99-i,near.lowerRanks[i].user.stats.maxLevel);		
			Assert.assertEquals("This rank's cardCount is not equal to the actual cardCount",99-i,near.lowerRanks[i].user.stats.cardCount);		
			Assert.assertEquals("This rank's maxStar is not equal to the actual maxStar",99-i,near.lowerRanks[i].user.stats.maxStar);		
			Assert.assertEquals("This rank's userId is not equal to the actual userId",99-i,near.lowerRanks[i].user.id);		
			Assert.assertEquals("This rank's userId is not equal to the actual userId","A"+(99-i),near.lowerRanks[i].user.name);		
		}
		Debug.Log("test complete");
	}
}
