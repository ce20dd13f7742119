/*
 * Runs a fixed set of skill checks once when the component starts, all against the shared services
 * reached through ServiceFactory.SharedFactory. Each check first puts the services into a known
 * state with SetCardAndTeamLineUp, SetPetInSkillTest, SetTailInSkillTest or a mystery box
 * purchase, then calls SetAllGameSkillList and compares a result with a hard-coded number through
 * Assert.assertEquals. The result is either the change in a tool's duration read before and after
 * SetAllGameSkillList, or a value read back from the skill service afterwards. Because the
 * services are shared, every check depends on its setup replacing what the previous check left
 * behind.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it runs only when attached to an active GameObject in a loaded scene.
/// </summary>
public class TestallSkillzll :MonoBehaviour{

	// Use this for initialization
	void Start () {
	    // Unity calls Start once in the component's lifetime, before its first Update, so the
	    // whole set of checks runs once.
	    Test();
    }
    /// <summary>
    /// Calls the checks in a fixed order: card, pet and tail checks first, mystery box checks last.
    /// The box checks reset none of the cards, pet or tail, so moving one of them earlier would
    /// make it run on different leftover state.
    /// </summary>
    void Test()
    {
        TestS001();
        TestS002();
        TestS003();
        TestS004();
        TestS005();
        TestS006();
        TestS007();
        TestS008();
        TestS012();
        TestS013();
        TestS014();
        TestS015();
        TestS016();
        TestS017();
        TestS018();
        TestS019();
        TestS020();
        TestS024();
        TestS025();
        TestS026();
        TestS029();
        TestS030();
        TestS033();
        TestS034();
        TestS037();
        TestS038();
        TestS039();
        TestS041();
        TestS043();
        TestS045();
        TestS046();
        TestS047();
        TestS048();
        TestS049();
        TestS051();
        TestS052();
        TestS053();
        TestS054();
        TestS055();

        TestS057();
        Test059();

        Test101();
        Test102();
        Test103();
        Test104();
        Test105();
        Test107();
        Test108();
        Test109();
        

        // The message is fixed and carries no pass or fail count.
        Debug.Log("test complete");
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// s001
    /// </summary>
    public void TestS001()
    {

        // Leaves one card, of character 1, in the lineup and an emptied skill list, so the card's
        // skill is what SetAllGameSkillList is expected to add.
        SetCardAndTeamLineUp(1);
        // Baseline read before skills are built; only the difference is checked, so the base
        // duration can be anything. Example: base 8.0 and 9.0 afterwards give the required delta
        // of 1.0.
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        // Exact float equality: the delta must come out as exactly 1.0f, with no tolerance.
        Assert.assertEquals("skill s001 is error", 1.0f, totalTime2 - totalTime1);

    }
    public void TestS002()
    {


        // Character 3 is paired with the enlarge tool and expects a 1.0 increase.
        SetCardAndTeamLineUp(3);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        Assert.assertEquals("skill s002 is error", 1.0f, totalTime2 - totalTime1);

    }
    public void TestS003()
    {


        // Character 2 with the shield tool, expecting an increase of 1.0.
        SetCardAndTeamLineUp(2);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        Assert.assertEquals("skill s003 is error", 1.0f, totalTime2 - totalTime1);

    }
    public void TestS004()
    {
        // Character 6 also targets enlarge, but with an expected increase of 5.0 rather than
        // character 3's 1.0.
        SetCardAndTeamLineUp(6);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        Assert.assertEquals("skill s004 is error", 5.0f, totalTime2 - totalTime1);

    }
    public void TestS005()
    {


        // Character 5 with the magnet tool, expecting an increase of 3.0.
        SetCardAndTeamLineUp(5);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        Assert.assertEquals("skill s005 is error", 3.0f, totalTime2 - totalTime1);
    }
    public void TestS006()
    {

        // No duration is sampled here; the check reads the post-game bonus values built for
        // character 0.
        SetCardAndTeamLineUp(0);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();
        // Snaps float noise to the expected value before the exact comparison: anything strictly
        // between 0.048 and 0.052, such as 0.0500001, becomes 0.05 and passes, while 0.047 or
        // 0.052 itself is left as is and fails.
        if(data.gameOverScorepercent < 0.052f && data.gameOverScorepercent > 0.048f)
        {
            data.gameOverScorepercent = 0.05f;
        }
        Assert.assertEquals("skill s006 is error", 0.05f, data.gameOverScorepercent);


    }
    public void TestS007()
    {

        // Character 4 also targets the magnet, with an expected increase of 1.0 against character
        // 5's 3.0.
        SetCardAndTeamLineUp(4);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);
        Assert.assertEquals("skill s007 is error", 1.0f, totalTime2 - totalTime1);
    }
    public void TestS008()
    {

        SetCardAndTeamLineUp(7);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        // Reads the coin percent rather than the score percent read in TestS006; 0.02 is compared
        // exactly, with no snapping window.
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s008 is error", 0.02f, data.gameOverCoinpercent);



    }

    public void TestS012()
    {

        // Character 18: the post-game exp percent must be 0.4.
        SetCardAndTeamLineUp(18);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();

        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s012 is error", 0.4f, data.gameOverExppercent);

    }

    public void TestS013()
    {

        // SetPetInSkillTest removes every card and creates none, so the die rush delta of 5.46 is
        // expected with no card in play.
        SetPetInSkillTest(0);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);


        // 5.46 is compared exactly; unlike TestS006 and TestS024 there is no tolerance window
        // here.
        Assert.assertEquals("skill s013 is error", 5.46f, totalTime2 - totalTime1);
    }

    public void TestS014()
    {


        // Pets 1, 2 and 3 each expect a 0.5 increase, on shield, double coin and enlarge
        // respectively.
        SetPetInSkillTest(1);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        Assert.assertEquals("skill s014 is error", 0.5f, totalTime2 - totalTime1);

    }
    public void TestS015()
    {


        SetPetInSkillTest(2);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        Assert.assertEquals("skill s015 is error", 0.5f, totalTime2 - totalTime1);
 
    }
    public void TestS016()
    {


        SetPetInSkillTest(3);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        Assert.assertEquals("skill s016 is error", 0.5f, totalTime2 - totalTime1);

    }
    public void TestS017()
    {


        // Pet 4 is checked on the post-game score percent, expected 0.02, not on a tool duration.
        SetPetInSkillTest(4);



        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s017 is error", 0.02f, data.gameOverScorepercent);
    }
    public void TestS018()
    {


        // Pet 5: magnet increase of 1.5.
        SetPetInSkillTest(5);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        Assert.assertEquals("skill s018 is error", 1.5f, totalTime2 - totalTime1);

    }
    public void TestS019()
    {


        // Pet 6: reads the flat post-game score count, 10000, instead of a percent.
        SetPetInSkillTest(6);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s019 is error", 10000, data.gameOverScoreCount);
    }
    public void TestS020()
    {

        // Pet 7: post-game exp percent 0.1.
        SetPetInSkillTest(7);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s020 is error", 0.1f, data.gameOverExppercent);

    }

    public void TestS024()
    {

        // Back to card setup, character 13, measuring the die rush tool.
        SetCardAndTeamLineUp(13);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);

        // The delta is held in a local so it can be snapped before comparing.
        float resultTime = totalTime2 - totalTime1;
        // Strict bounds: 1.8199999 becomes 1.82 and passes, while exactly 1.81 or 1.83 stays
        // unchanged and fails.
        if(resultTime > 1.81f && resultTime < 1.83f)
        {
            resultTime = 1.82f;
        }
        Assert.assertEquals("skill s024 is error", 1.82f, resultTime);

    }

    public void TestS025()
    {

        // Character 14: flat post-game exp count, 2000.
        SetCardAndTeamLineUp(14);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s025 is error", 2000, data.gameOverExpCount);
    }

    public void TestS026()
    {


        // Character 15 with the double coin tool.
        SetCardAndTeamLineUp(15);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        // Expected delta is written as a sum, 1.0f + 2.0f, which evaluates to 3.0.
        Assert.assertEquals("skill s026 is error", 1.0f + 2.0f, totalTime2 - totalTime1);
 
    }

        public void TestS029()
    {

        // Repeats the steps of SetCardAndTeamLineUp inline for character 19, skipping the
        // UseMyseriousBox call that the helper makes first.
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(19, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();

        // No before-and-after pair here: the energy bottle value read after SetAllGameSkillList
        // must itself be 0.4.
        float totalTime1 = ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyBottleExtraUp();


        Assert.assertEquals("skill s029 is error", 0.4f, totalTime1);

    }


    public void TestS030()
    {
        // Character 20 with the shield tool: 1.0f + 2.0f, that is 3.0.
        SetCardAndTeamLineUp(20);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        Assert.assertEquals("skill s030 is error", 1.0f + 2.0f, totalTime2 - totalTime1);

    }
    public void TestS033()
    {


        // Characters 23 and 24 both expect 3.0f + 2.0f, that is 5.0, on double coin and shield.
        SetCardAndTeamLineUp(23);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        Assert.assertEquals("skill s033 is error", 3.0f + 2.0f, totalTime2 - totalTime1);

    }
    public void TestS034()
    {


        SetCardAndTeamLineUp(24);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        Assert.assertEquals("skill s034 is error", 3.0f + 2.0f, totalTime2 - totalTime1);

    }
    public void TestS035()
    {


        SetCardAndTeamLineUp(11);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        Assert.assertEquals("skill s035 is error", 3.0f + 2.0f, totalTime2 - totalTime1);

    }
    public void TestS037()
    {


        // Character 26 with the enlarge tool: 3.0 in total.
        SetCardAndTeamLineUp(26);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        Assert.assertEquals("skill s037 is error", 1.0f + 2.0f, totalTime2 - totalTime1);
 
    }
    public void TestS038()
    {


        // Pet 12: the flight energy consumption value is read from the skill service afterwards
        // and must be 0.3.
        SetPetInSkillTest(12);

        
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime1 = ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyConsumptionDown();
        

        Assert.assertEquals("skill s038 is error", 0.3f, totalTime1);

    }

    public void TestS039()
    {


        // Pet 13: the flight coin percent is read directly and must be 0.1.
        SetPetInSkillTest(13);


        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime1 = ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusCoinGetAddPercent();


        Assert.assertEquals("skill s039 is error", 0.1f, totalTime1);

    }
    public void TestS041()
    {


        // Pet 15 with double coin: 1.5f + 1.0f, that is 2.5.
        SetPetInSkillTest(15);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);


        Assert.assertEquals("skill s041 is error", 1.5f + 1.0f, totalTime2 - totalTime1);

    }
    public void TestS043()
    {


        // Pet 17 with shield: 0.5f + 2.0f, that is 2.5.
        SetPetInSkillTest(17);
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);


        Assert.assertEquals("skill s043 is error", 0.5f + 2.0f, totalTime2 - totalTime1);


    }
    public void TestS045()
    {

        // Pet 19: post-game score count 50000, five times pet 6's 10000.
        SetPetInSkillTest(19);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s045 is error", 50000, data.gameOverScoreCount);
    }

    public void TestS046()
    {


        // Tail checks start here; SetTailInSkillTest removes every card and selects tail 1 before
        // the skill list is cleared.
        SetTailInSkillTest(1);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s046 is error", 0.02f, data.gameOverScorepercent);

    }

    public void TestS047()
    {


        // Tail 2: flat post-game coin count 200.
        SetTailInSkillTest(2);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s047 is error", 200, data.gameOverCoinCount);


    }
    public void TestS048()
    {


        // Tail 3: the energy bottle value is read directly, expected 0.2, half the 0.4 that
        // character 19 gave in TestS029.
        SetTailInSkillTest(3);


        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime1 = ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyBottleExtraUp();


        Assert.assertEquals("skill s048 is error", 0.2f, totalTime1);

    }
    public void TestS049()
    {


        // Tail 4 is set first, then a character 16 card is added to the lineup without removing
        // anything. Both are in place when skills are built, and 0.1 is the coin percent expected
        // with the two together.
        SetTailInSkillTest(4);
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(16, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);

        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s049 is error", 0.1f, data.gameOverCoinpercent);

    }
    public void TestS051()
    {
        // From here through TestS055 each tail check also removes cards again and creates one
        // card, so a tail and a card are combined: cards 17, 14, 7, 21 and 9 in turn.
        SetTailInSkillTest(6);
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(17, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);


        // Tail 6 with character 17: enlarge increase of 5.0.
        Assert.assertEquals("skill s051 is error", 5.0f, totalTime2 - totalTime1);

    }
    public void TestS052()
    {
        SetTailInSkillTest(7);
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(14, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Tail 7 with character 14: post-game exp percent 0.5.
        Assert.assertEquals("skill s052 is error", 0.5f, data.gameOverExppercent);

    }
    public void TestS053()// need notice count
    {
        SetTailInSkillTest(8);
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(7, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();



        // Pre-game multipliers come back as a list of entries rather than one record, so the test
        // totals them.
        System.Collections.Generic.List<UIScroreAddData> data = ServiceFactory.SharedFactory.GetSkillService().GetPreGameScoreMultiplierDelta();
        float testf = 0.0f;
        // Adds each non-zero uiScroreAddCount; for example entries 0.1, 0 and 0.1 sum to 0.2, the
        // expected total.
        foreach(UIScroreAddData ui in data)
        {
            if(ui.uiScroreAddCount != 0)
            {
                testf += ui.uiScroreAddCount;
            }
        }

        Assert.assertEquals("skill s053 is error", 0.2f, testf);

    }
    public void TestS054()
    {
        SetTailInSkillTest(9);
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(21, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        float totalTime1 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime2 = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);


        // Tail 9 with character 21: magnet increase of 5.0.
        Assert.assertEquals("skill s054 is error", 5.0f, totalTime2 - totalTime1);

    }
    public void TestS055()
    {
        SetTailInSkillTest(10);
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(9, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Tail 10 with character 9: coin percent 0.05, compared exactly, whereas TestS006 snaps
        // its 0.05 first.
        Assert.assertEquals("skill s055 is error", 0.05f, data.gameOverCoinpercent);

    }
    public void TestS057()
    {
        // Tail 12 with no card: post-game exp percent 0.08.
        SetTailInSkillTest(12);


        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s057 is error", 0.08f, data.gameOverExppercent);
    }

    public void Test059()
    {
        // Tail 15: the enlarge coin value is read directly and must be 0.3. This is the last state
        // set before the mystery box checks: no cards and UseTail(15).
        SetTailInSkillTest(15);


        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();


        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();


        float totalTime1 = ServiceFactory.SharedFactory.GetSkillService().GetEnlargeCoinExtraIncrease();
        

        Assert.assertEquals("skill s059 is error", 0.3f, totalTime1);
        
    }

    
    public void Test101()
    {
        // Mystery box checks call UseMyseriousBox, buy the box at one index, then rebuild the
        // skill list. Cards, pet and tail are not touched, so whatever Test059 and earlier checks
        // left there is still present.
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();//索引0
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(0);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Box index 0: post-game coin percent 1.0.
        Assert.assertEquals("skill s101 is error", 1.0f, data.gameOverCoinpercent);
    }
    public void Test102()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Box index 1: post-game coin percent 0.5.
        Assert.assertEquals("skill s102 is error", 0.5f, data.gameOverCoinpercent);
    }
    public void Test103()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(2);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Box indices 2, 3 and 4 expect score percents of 0.1, 0.2 and 0.3.
        Assert.assertEquals("skill s103 is error", 0.1f, data.gameOverScorepercent);
    }
    public void Test104()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(3);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s104 is error", 0.2f, data.gameOverScorepercent);
    }
    public void Test105()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(4);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s105 is error", 0.3f, data.gameOverScorepercent);
    }
    public void Test107()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(6);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        // Box indices 6, 7 and 8 expect exp percents of 0.1, 0.2 and 0.3.
        Assert.assertEquals("skill s107 is error", 0.1f, data.gameOverExppercent);
    }
    public void Test108()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(7);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
        
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s108 is error", 0.2f, data.gameOverExppercent);
    }
    public void Test109()
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBoxIndex(8);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
        ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();
       
        PostGameBonusData data = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        Assert.assertEquals("skill s109 is error", 0.3f, data.gameOverExppercent);
    }
    
    /// <summary>
    /// Shared card setup. It calls UseMyseriousBox, removes every card by passing the full
    /// GetAllCards result to RemoveCards, and calls ResetCardID. It then creates one card for
    /// characterId with the fixed arguments 2 and 2, puts 1 in the first of four lineup slots and
    /// -1 in the other three, and clears the skill list. The skill list is cleared last, after the
    /// lineup change, so a caller can read its baseline duration straight after this and before
    /// SetAllGameSkillList.
    /// </summary>
    private void SetCardAndTeamLineUp(int characterId)
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        //得到的卡片是2级 配置表里是1级。
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(characterId, 2, 2);

        ServiceFactory.SharedFactory.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
    }

    /// <summary>
    /// Same resets as SetCardAndTeamLineUp, but it creates no card and sets no lineup;
    /// UsePet(petid) is the only selection made before the skill list is cleared.
    /// </summary>
    private void SetPetInSkillTest(int petid)
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();

        ServiceFactory.SharedFactory.GetPetDataService().UsePet(petid);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
    }
    
    /// <summary>
    /// Mirror of SetPetInSkillTest that selects a tail with UseTail instead of a pet. Neither
    /// helper resets the other, so nothing here undoes a pet chosen in an earlier check.
    /// </summary>
    private void SetTailInSkillTest(int taiID)
    {
        ServiceFactory.SharedFactory.GetToolService().UseMyseriousBox();
        ServiceFactory.SharedFactory.GetCardService().RemoveCards(ServiceFactory.SharedFactory.GetCardService().GetAllCards());
        ServiceFactory.SharedFactory.GetCardService().ResetCardID();
        ServiceFactory.SharedFactory.GetTailService().UseTail(taiID);
        ServiceFactory.SharedFactory.GetSkillService().ClearSkillList();
    }
}
