/*
 * Runs reward checks once on start: each test collects a reward by code through the reward
 * service, then reads the user, tool, card, tail or pet service to assert the result. All tests
 * share one saved state, so Start clears it first and their order matters. The tail and pet tests
 * call their second stage themselves to check that a repeat reward raises the level from 1 to 2.
 */
using UnityEngine;

public class GivePrizeTest : MonoBehaviour {
	private int startCoinCount;
	private int startDiamondCount;
	private int startWaterCount;
	private int startDieRushCount;
	private int startLifeRealyCount;
	private int startScoreUpCount;
	private int level = 1;
	
	void Start () {
		// Totals such as 100 coins after one reward of 100 hold only on empty saved state, so this
		// call has to come before every test.
		PreviewLabs.PlayerPrefs.DeleteAll();
		TestGiveCoinSuccese();
		TestGiveDiamondSuccese();
		TestGiveWaterSuccese();
		TestGiveDieRushSuccese();
		TestGiveLifeRealySuccese();
		TestGiveScoreUpSuccese();
		
		TestFirstWordIsC("c000");
		TestFirstWordIsBFirstSuccese("b000");
		TestFirstWordIsPFirstSuccese("p001");
	}
	
	private void TestGiveCoinSuccese() {
		// Codes t008, t009 and t010 are checked against coin, diamond and strength counts; t001,
		// t002 and t003 against the three tool types.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t008",100);
		Assert.assertEquals("The coinCount is not equal to the atcual coinCount",100,ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount());
	}
	
	private void TestGiveCoinFailed() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t008",100);
		Assert.assertEquals("it's wrong coinCount i know",900,ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount());
	}
	
	private void TestGiveDiamondSuccese() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009",100);
		Assert.assertEquals("The diamondCount is not equal to the atcual diamondCount",100,ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount());
	}
	
	private void TestGiveDiamondFailed() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009",100);
		Assert.assertEquals("it's wrong diamondCount i know",900,ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount());
	}
	
	private void TestGiveWaterSuccese() {
		// Expects 10 after collecting 5, so the check depends on the strength the service already
		// holds or adds, not only on the amount passed.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010",5);
		Assert.assertEquals("The waterCount is not equal to the atcual waterCount",10,ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
	}
	
	private void TestGiveWaterFailed() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010",5);
		Assert.assertEquals("it's wrong waterCount i know",100,ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
	}
	
	private void TestGiveDieRushSuccese() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t001",1);
		// Tool counts are read by TOOL_TYPE, so each tool reward is expected to add exactly one to
		// a count that starts at 0.
		Assert.assertEquals("The DieRushCount is not equal to the atcual DieRushCount",1,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
	}
	
	private void TestGiveDieRushFaild() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t001",1);
		Assert.assertEquals("it's wrong DieRushCount i know",10,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
	}
	
	private void TestGiveLifeRealySuccese() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t003",1);
		Assert.assertEquals("The LifeRealyCount is not equal to the atcual LifeRealyCount",1,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY));
	}
	
	private void TestGiveLifeRealyFailed() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t003",1);
		Assert.assertEquals("it's wrong LifeRealyCount i know",10,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY));
	}
	
	private void TestGiveScoreUpSuccese() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t002",1);
		Assert.assertEquals("The ScoreUpCount is not equal to the atcual ScoreUpCount",1,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
	}
	
	private void TestGiveScoreUpFaild() {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t002",1);
		Assert.assertEquals("it's wrong LifeRealyCount i know",10,ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
	}
	
	private void TestFirstWordIsC(string type) {
		// CollectReward's return value is used here as the id of the granted card, which must have
		// a top star of 3.
		int cardId = ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
		Card c = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
		
		Assert.assertEquals("The topStar is not equal to the atcual topStar",3,c.topStar);
	}
	
	private void TestFirstWordIsBFirstSuccese(string type) {
		// The digits after the first letter select the item: "b000" loses its "b", leaving "000",
		// which parses to tail 0; "p001" gives pet 1.
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0,1)));
		Assert.assertEquals("The isBought is not equal to the atcual isBought",false,tail.isBought);
		Assert.assertEquals("The level is not equal to the atcual level",1,tail.level);
		
		// Before collecting, the tail is unbought at level 1; one collect should only mark it
		// bought, leaving level 1.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
		
		Tail tail1 = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0,1)));
		Assert.assertEquals("The isBought is not equal to the atcual isBought",true,tail1.isBought);
		Assert.assertEquals("The level is not equal to the atcual level",1,tail1.level);
		
		// Runs on the state left by the collect above, so the tail is already bought when the
		// second stage starts.
		TestFirstWordIsBSecondSuccese(type);
	}
	
	private void TestFirstWordIsBSecondSuccese(string type) {
		
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0,1)));
		Assert.assertEquals("The isBought is not equal to the atcual isBought",true,tail.isBought);
		Assert.assertEquals("The level is not equal to the atcual level",1,tail.level);
		// A second collect of an owned tail keeps it bought and raises its level from 1 to 2.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
		Tail tail1 = ServiceFactory.SharedFactory.GetTailService().GetTail(int.Parse(type.Remove(0,1)));
		Assert.assertEquals("The isBought is not equal to the atcual isBought",true,tail1.isBought);
		Assert.assertEquals("The level is not equal to the atcual level",2,tail1.level);
	}
	
	private void TestFirstWordIsPFirstSuccese(string type) {
		// The pet check has no pre-collect assertion; the first collect must yield level 1 and the
		// second, in the follow-up, level 2.
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(int.Parse(type.Remove(0,1)));

		Assert.assertEquals("The level is not equal to the atcual level",1,pet.level);

		TestFirstWordIsPSecondSuccese(type);
	}
	
	private void TestFirstWordIsPSecondSuccese(string type) {
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(type,1);
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(int.Parse(type.Remove(0,1)));
		Assert.assertEquals("The level is not equal to the atcual level",2,pet.level);
	}
}
