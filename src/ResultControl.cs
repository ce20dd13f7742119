/*
 * Runs the post-game result screen. Start works out the score, coin and experience rewards. It
 * then starts a chain of HOTween animations in which each step's OnComplete starts the next: panel
 * drop, SetPlayer, EnterACCScore, a per-frame count-up run from Update, ShowFireWorks,
 * ACCHistoryScore, ShowPlayer and ACCexperience. ACCexperience stores the rewards through the
 * services and animates each card's experience bar across any level-ups, with AddTheLv raising the
 * shown level at each wrap. After Finish, Update calls CompletEveryThing every frame to force
 * running tweens to their end. Leaving in event mode uploads the score, joining the event first
 * when no group is stored, and the static connectTimeOut flag carries the network outcome into
 * AfterUpdateScoreResult.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using LitJson;

/// <summary>
/// Finds nearly every UI element by fixed child index under child 0. Child 0 holds the model slots,
/// 1 the top panel, 2 the per-card info blocks, 3 the fireworks and 4 the team-size badges, and
/// children 6 and 7 are toggled at the end. Reordering the prefab hierarchy breaks these lookups.
/// </summary>
public class ResultControl : MonoBehaviour {
	/// <summary>
	/// Update runs ACCScore only while the state is ACC_SCORE. EnterACCScore sets it, and the final
	/// ACCScore step or CompletEveryThing sets it back to DO_NOTHING.
	/// </summary>
	private enum ResultStatus {
		ACC_SCORE,				// play add score sequence
		DO_NOTHING				// do nothing
	}
	
	/// <summary>
	/// Fixed step of one thirtieth of a second used by ACCScore in place of the real frame time.
	/// </summary>
	private const float dt = 1.0f / 30.0f;
	/// <summary>
	/// Final y of the top panel. PanelDown starts the whole intro chain only when the panel's y is
	/// not exactly this value.
	/// </summary>
	private const float PanelPositionEnd = 309.6343f;
	private const float PanelPositionStar = 825f;
	/// <summary>
	/// The experience bar spans widths 2 (empty) to 86 (full). SetPlayer maps a fraction f of the
	/// level to (int)(84*f)+2.
	/// </summary>
	private const int expStartWidth = 2;
	private const int expEndWidth = 86;
	/// <summary>
	/// Seconds the score count-up is meant to last when the game runs at 30 frames per second.
	/// </summary>
	public float calculateTime = 4.0f;
	/// <summary>
	/// The panel drops to y 280, rises to 360 and settles at PanelPositionEnd, giving a bounce.
	/// Each leg uses the matching PanelDownTime.
	/// </summary>
	public float PanelPositionMiddle1 = 280f;
	public float PanelPositionMiddle2 = 360f;
	public float PanelDownTime1 = 0.3f;
	public float PanelDownTime2 = 0.1f;
	public float PanelDownTime3 = 0.1f;
	/// <summary>
	/// Models and info blocks start at ModScale1, grow to ModScale2 and settle at ModScale3.
	/// </summary>
	public float ModScale1 = 0.8f;
	public float ModScale2 = 1.05f;
	public float ModScale3 = 1.01f;
	/// <summary>
	/// Total seconds for one card's bar animation, shared out across its level segments in
	/// proportion to pixel distance. Start resets it to 3.
	/// </summary>
	public float updateTime = 3.0f;
	/// <summary>
	/// Duration of each of the three vertical shake legs played on a new record.
	/// </summary>
	public float shakeTime = 0.1f;
	public float ModScaleTime1 = 0.3f;
	public float ModScaleTime2 = 0.1f;
	public float ModScaleTime3 = 0.1f;
	/// <summary>
	/// Starting scale of the record icon, which shrinks to 1 over historyIconTime.
	/// </summary>
	public float HistoryIconScale = 5.0f;
	public float historyIconTime = 0.2f;
	public float expTextTweenTime = 0.5f;
	
	/// <summary>
	/// Scratch per-step increment, reused first for the score and then for the coin.
	/// </summary>
	private float velocityScore = 0;

	// 实际结算最后显示的数目 
	private int totalScore = 0;
	private int totalCoin = 0;
	/// <summary>
	/// rewardsScore is (latest score + flat bonus) * multiplier. For example, 1000 plus 50 with
	/// multiplier 1.2 gives 1260.
	/// </summary>
	int rewardsScore;
	int rewardsScoreIncrease;
	/// <summary>
	/// Percent fields start at 1 so bonus percents from the skill service add onto a base
	/// multiplier of one.
	/// </summary>
	float rewardsScoreIncreasePercent = 1f;
	int rewardsExp;
	int rewardsExpIncrease;
	float rewardsExpIncreasePercent = 1f;
	int rewardsCoin;
	/// <summary>
	/// Best score read in Start, before RecordGameData stores the new one, so later comparisons are
	/// against the previous best.
	/// </summary>
	int historyScore = 0;
	int expWidth;

	/// <summary>
	/// Static, so it is shared by every instance. The network callbacks write it and the
	/// main-thread coroutines read it.
	/// </summary>
	static bool connectTimeOut = false;
	
	bool accExpPercent = false;
	private ResultStatus resultStatus = ResultStatus.DO_NOTHING;
	
	UILabel scoreLabel;
	UILabel coinLabel;
	tk2dSprite coinType;
	GameObject upPanel;
	
	/// <summary>
	/// Tween handles are kept so that CompletEveryThing can force them to finish.
	/// </summary>
	Sequence upPanelSequence;
	Tweener upPanelWaitTime;
	Tweener fireWorksTweener;
	Sequence historySequence;
	Tweener historyWaitTime;
	Tweener accExpWaitTime;
	Tweener blackboardTweener;
	Tweener[] nameTweener;
	Tweener[] modTweener;
	Tweener[] expScaleTweener;
	/// <summary>
	/// One bar sequence per lineup slot, with at most three slots.
	/// </summary>
	Sequence[] expPercentTweener;
	Sequence[] expWidthSequenceList;
	Tweener historyIconTweener;
	Tweener delayTweener;
	bool isFristRunUI = false;
	bool isFiretAccExp = false;
	/// <summary>
	/// Set by Finish. From then on Update calls CompletEveryThing every frame.
	/// </summary>
	bool isFinish = false;
	/// <summary>
	/// Built up card by card in SetPlayer and played together in ShowPlayer.
	/// </summary>
	Sequence modSequence;
	Sequence nameSequence;
	Sequence expSequence;

	/// <summary>
	/// Number of cards shown, at most three. It is computed from the lineup and then replaced by
	/// the lineup service's own count in Start.
	/// </summary>
	int teamNumber;
	/// <summary>
	/// Card ids indexed from 0 to teamNumber-1, used for models and experience.
	/// </summary>
	int[] continuousLinup;
	/// <summary>
	/// Total pixel distance a bar travels over all its level segments. Each segment's duration is
	/// its share of this distance.
	/// </summary>
	int totaldistence;

	private GameObject preloader;
	/// <summary>
	/// Set only in SetPlayer and null before that, which is why callers check it before calling
	/// SetInfoIsActive.
	/// </summary>
	private GameObject Info;

	// Use this for initialization
	void Start () {
		
		// Lets network callbacks queue work through DoOnMainThread.ExecuteOnMainThread so their UI
		// changes run on the main thread.
		gameObject.AddComponent<DoOnMainThread>();
		// The timeout page is built once and hidden. Its buttons 1 and 2 target this object. Later
		// code finds it by this exact name.
		GameObject ctoPage = (GameObject)Instantiate(Resources.Load("PagePrefab/ConnectTimeOutpageController"));
		ctoPage.transform.parent = transform.GetChild(0).transform;
		ctoPage.transform.name = "ConnectTimeOutpageController";
		ctoPage.transform.localScale = Vector3.one;
		ctoPage.transform.localPosition = new Vector3(0, 0, -700);
		ctoPage.transform.GetChild(1).GetComponent<MyButton>().target = gameObject;
		ctoPage.transform.GetChild(2).GetComponent<MyButton>().target = gameObject;
		ctoPage.SetActive(false);
		// Adds the skill bonuses to the flat counters, which start at 0, and to the multipliers,
		// which start at 1.
		PostGameBonusData pGBD = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();
		if (pGBD!=null) {
			this.rewardsScoreIncrease += pGBD.gameOverScoreCount;
			this.rewardsScoreIncreasePercent += pGBD.gameOverScorepercent;
			this.rewardsExpIncrease += pGBD.gameOverExpCount;
			this.rewardsExpIncreasePercent += pGBD.gameOverExppercent;
		}
		// Preloader shown by GotoLoadUI when returning to the main UI.
		preloader = GameObject.Find ("PopUpUIRoot").transform.GetChild(0).GetChild(0).GetChild(0).gameObject;

		modTweener = new Tweener[3];
		expScaleTweener = new Tweener[3];
		nameTweener = new Tweener[3];
		velocityScore = 0;
		totalCoin = 0;
		totalScore = 0;
		updateTime = 3f;

		teamNumber = calculateTeamNumber();

		//得到本次结算的分数，历史最高分，以及历史最高分的人的ID
		rewardsScore = (int)((ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore() + rewardsScoreIncrease) * rewardsScoreIncreasePercent);
		historyScore = ServiceFactory.SharedFactory.GetUserInfoService().GetMaxScore();
		// get coin in this game
		Player.sharedPlayer().SetGetCoinInGame();
		rewardsCoin = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		// Experience is (inGameTime*20 + skill extra + flat bonus) * multiplier. For example, 60
		// gives 1200, plus 100 extra gives 1300 at multiplier 1. The two resets below come after
		// these reads so the values are not lost.
		rewardsExp = (int)((Player.sharedPlayer().inGameTime * 20f + Player.sharedPlayer().extraExpInSkills + rewardsExpIncrease) * rewardsExpIncreasePercent);
		// clear inGameTime
		Player.sharedPlayer().ResetInGameTime();
		Player.sharedPlayer().ResetExtraExp(); // 清零为加卡经验的技能增加的总经验

		resultStatus = ResultStatus.DO_NOTHING;
		// The score label, coin label, coin icon and panel all sit under child 1 of the root.
		scoreLabel = transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
		coinLabel = transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UILabel>();
		coinType = transform.GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetComponent<tk2dSprite>();
		upPanel = transform.GetChild(0).GetChild(1).gameObject;
		
		int type = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
		coinType.spriteId = coinType. GetSpriteIdByName ("IconCoin");
		if (type==GameModeService.EVENT_MODE) {
			transform.GetChild(0).GetChild(1).GetChild(1).GetChild(1).GetComponent<UILabel>().text = "赛 事";
		} else {
			transform.GetChild(0).GetChild(1).GetChild(1).GetChild(1).GetComponent<UILabel>().text = "无尽模式";
		}

		// Each Start creates fresh single-loop sequences, so tweens appended later start empty.
		expWidthSequenceList = new Sequence[3];
		expWidthSequenceList[0] = new Sequence(new SequenceParms().Loops(1));
		expWidthSequenceList[1] = new Sequence(new SequenceParms().Loops(1));
		expWidthSequenceList[2] = new Sequence(new SequenceParms().Loops(1));

		expPercentTweener = new Sequence[3];
		expPercentTweener[0] = new Sequence(new SequenceParms().Loops(1));
		expPercentTweener[1] = new Sequence(new SequenceParms().Loops(1));
		expPercentTweener[2] = new Sequence(new SequenceParms().Loops(1));

		modSequence = new Sequence (new SequenceParms ().Loops(1));
		nameSequence = new Sequence (new SequenceParms ().Loops(1));
		expSequence = new Sequence (new SequenceParms ().Loops(1));

		upPanelSequence = new Sequence (new SequenceParms ().Loops(1));
		historySequence = new Sequence (new SequenceParms ().Loops(1));
		accExpPercent = false;

		teamNumber = ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		continuousLinup = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();


		// InitResult begins the animation chain that runs through the remaining steps.
		transform.localPosition = Vector3.zero;
		InitResult();

	}
	
	// Update is called once per frame
	void Update () {
		if(resultStatus == ResultStatus.ACC_SCORE) {
			ACCScore();
		}
		if(isFinish)
		{
			CompletEveryThing();
		}
	}
	
	/// <summary>
	/// Hides all three model slots and the two parts of each info block by zero scale, whatever the
	/// team size, then drops the panel.
	/// </summary>
	void InitResult() {
		for(int i = 0; i < 3; i++) {
			transform.GetChild(0).GetChild(0).GetChild(i).localScale = Vector3.zero;
			transform.GetChild(0).GetChild(2).GetChild(i).GetChild(0).localScale = Vector3.zero;
			transform.GetChild(0).GetChild(2).GetChild(i).GetChild(1).localScale = Vector3.zero;
		}
		PanelDown();
	}
	
	void PanelDown() {
		if (upPanel.transform.localPosition.y != PanelPositionEnd) {
			isFristRunUI = true;

			// Three linear legs read x and z now, so only y moves. Completing the last leg calls
			// SetPlayer.
			upPanelSequence.Append(HOTween.To (upPanel.transform, PanelDownTime1, new TweenParms ().Prop ("localPosition", new Vector3 (upPanel.transform.localPosition.x, PanelPositionMiddle1, upPanel.transform.localPosition.z), false).Ease (EaseType.Linear)));
		
			upPanelSequence.Append(HOTween.To(upPanel.transform, PanelDownTime2, new TweenParms().Prop("localPosition", new Vector3(upPanel.transform.localPosition.x, PanelPositionMiddle2, upPanel.transform.localPosition.z), false).Ease(EaseType.Linear)));
			upPanelSequence.Append(HOTween.To(upPanel.transform, PanelDownTime3, new TweenParms().Prop("localPosition", new Vector3(upPanel.transform.localPosition.x, PanelPositionEnd, upPanel.transform.localPosition.z), false).Ease(EaseType.Linear).OnComplete(SetPlayer)));
			upPanelSequence.Play();
			// Shows the badge matching a two- or three-card team. A single card shows none.
			if(teamNumber==2) {
				transform.GetChild(0).GetChild(4).GetChild(0).gameObject.SetActive(true);
			}
			if(teamNumber==3) {
				transform.GetChild(0).GetChild(4).GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Rebuilds the models, lays them out by team size, draws each starting bar, queues the pop-in
	/// scale tweens and then hands over to EnterACCScore.
	/// </summary>
	void SetPlayer() {
		Info = transform.GetChild(0).GetChild(2).gameObject;
		GameObject Player = transform.GetChild(0).GetChild(0).gameObject;
		JsonData characters = PlayerDataProvider.getPlayers ();

		//destroy the last players
		for(int i = 0; i < 3; i++) {
			// DetachChildren empties the slot at once because Destroy only takes effect later.
			// This keeps the slot's children count accurate for any code that runs before then.
			if(Player.transform.GetChild(i).childCount != 0) {
				Destroy(Player.transform.GetChild(i).GetChild(0).gameObject);
				Player.transform.GetChild(i).DetachChildren();
			}
		}


		for (int i = 0; i < teamNumber; i++) {

			int characterID = ServiceFactory.SharedFactory.GetCardService().GetCard(continuousLinup[i]).characterId;
			// The display model path comes from the character's "3dmodel" entry in the players
			// JSON. The in-game character prefab is nested under the model's first child.
			GameObject go = (GameObject)Instantiate(Resources.Load("UI/Homepage/"+characters[characterID]["3dmodel"]));

			go.transform.parent = Player.transform.GetChild(i);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			
			GameObject cha = (GameObject)Instantiate (Resources.Load ("PrimitiveObjects/InGameCharacters/character" + characterID));
			cha.transform.GetChild(0).gameObject.SetActive(false);
			cha.transform.GetChild(2).gameObject.SetActive(false);
			
			cha.transform.parent = go.transform.GetChild (0);
			cha.transform.localPosition = Vector3.zero;
			cha.transform.localEulerAngles = Vector3.zero;
			cha.transform.localScale = Vector3.one;
			
			cha.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;

		}

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_IDLE);
		
		// Fixed layout positions for one, two or three cards.
		if(teamNumber == 1) {
			Player.transform.GetChild(0).localPosition = new Vector3(11.24999f, 13f, 0);
		} else if(teamNumber == 2) {
			Player.transform.GetChild(0).localPosition = new Vector3(-120f, 25f, 0);
			Player.transform.GetChild(1).localPosition = new Vector3(123.755f, 25f, 0);
		} else if(teamNumber == 3) {
			Player.transform.GetChild(0).localPosition = new Vector3(-207.58f, 37.55999f, 0);
			Player.transform.GetChild(1).localPosition = new Vector3(11.24999f, 13f, 0);
			Player.transform.GetChild(2).localPosition = new Vector3(226.26f, 37.55999f, 0);
		}

		//经验条变化
		for (int i = 0; i < teamNumber; i++) {
			Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(continuousLinup[i]);
			float dist = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar,card.level);
			
			// For example, exp 50 with 200 needed gives a fraction of 0.25 and a width of
			// (int)(84*0.25)+2 = 23.
			float percent = card.exp/dist;
			
			Info.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>().width = (int)(84*percent)+2;
			Debug.Log(" i =="+i);
			Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = card.level.ToString();
			//满级的时候
			if(card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star))
			{
				Info.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>().width = expEndWidth;
				Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = "Max";
				Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().fontSize = 16;
			}

			Info.transform.GetChild(i).localPosition = Player.transform.GetChild(i).localPosition;
			// Each info block sits at a fixed offset below its model.
			Info.transform.GetChild(i).localPosition = new Vector3(Player.transform.GetChild(i).localPosition.x - 37.42f, Player.transform.GetChild(i).localPosition.y - 138.56f, Player.transform.GetChild(i).localPosition.z);
			// Starting at ModScale1 lets the queued tweens grow each element to ModScale2 and
			// settle at ModScale3.
			Player.transform.GetChild(i).localScale = new Vector3(ModScale1, ModScale1, ModScale1);
			Info.transform.GetChild(i).GetChild(0).localScale = new Vector3(ModScale1, ModScale1, ModScale1);
			Info.transform.GetChild(i).GetChild(1).localScale = new Vector3(ModScale1, ModScale1, ModScale1);
			
			// Appending per card makes the cards pop in one after another rather than together.
			modSequence.Append(HOTween.To(Player.transform.GetChild(i).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2), false).Ease(EaseType.Linear)));
			modSequence.Append(HOTween.To(Player.transform.GetChild(i).transform, ModScaleTime3, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3), false).Ease(EaseType.Linear)));
			
			Info.transform.GetChild(i).GetChild(1).GetComponent<UILabel>().text = characters [card.characterId] ["name"].ToString();
			
			nameSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(0).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2), false).Ease(EaseType.Linear)));
			nameSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(0).transform, ModScaleTime3, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3), false).Ease(EaseType.Linear)));
			expSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(1).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2), false).Ease(EaseType.Linear)));
			expSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(1).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3), false).Ease(EaseType.Linear)));
		}
		// A zero-length tween that sets the name to its own value works only as a timer. Its
		// OnComplete starts the score count-up. The later wait tweens use the same pattern.
		upPanelWaitTime = HOTween.To(gameObject, 0f, new TweenParms().Prop("name", name, false).OnComplete(EnterACCScore));
	}
	
	void PlayHappyAnimation() {
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_IDLE);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_HAPPY);
		Debug.Log ("PlayHappyAniMation");
	}
	
	/// <summary>
	/// Shows panel child 4, writes the previous best, starts the per-frame count-up and starts the
	/// counting sound.
	/// </summary>
	void EnterACCScore() {
		upPanel.transform.GetChild(4).gameObject.SetActive(true);
		upPanel.transform.GetChild(2).GetComponent<UILabel>().text = historyScore.ToString();
		resultStatus = ResultStatus.ACC_SCORE;
		Player.sharedPlayer().numberIncreaseAudio.Play();
	}
	
	void ACCScore() {
		// The per-frame step assumes 30 frames per second instead of the real frame time. Example:
		// rewardsScore 1200 with calculateTime 4 gives 1200 / 4 / 30 = 10 points per call, about
		// 120 frames. A step under one point still counts one, so a small score finishes too.
		velocityScore = (rewardsScore * 1.0f / calculateTime * 1.0f) * dt;
		if(totalScore < rewardsScore) {
			totalScore += Mathf.Max(1, (int)velocityScore);
			scoreLabel.text = totalScore.ToString();
			
			// The coin advances only while the score is still counting. Its step is proportional
			// to its own total, so both reach their ends in about the same number of frames.
			velocityScore = (rewardsCoin * 1.0f / calculateTime * 1.0f) * dt;
			if(totalCoin < rewardsCoin) {
				totalCoin += Mathf.Max(1, (int)velocityScore);
				coinLabel.text = totalCoin.ToString();
			}
		} else {
			// The last step writes the exact totals, which hides any overshoot from integer steps.
			// For example, 1005 over 4 s gives steps of 8, and totalScore reaches 1008 while the
			// label shows 1005.
			scoreLabel.text = rewardsScore.ToString();
			coinLabel.text = rewardsCoin.ToString();
			resultStatus = ResultStatus.DO_NOTHING;
			ShowFireWorks();
		}
	}
	
	void ShowFireWorks() {
		Player.sharedPlayer().numberIncreaseAudio.Stop();
		GameObject fireworks = transform.GetChild(0).GetChild(3).gameObject;
		fireworks.transform.GetChild(0).gameObject.SetActive(true);
		// Scales the fireworks to one over half a second, then checks for a new record.
		fireWorksTweener = HOTween.To(fireworks.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one, false).Ease(EaseType.EaseOutCubic).OnComplete(ACCHistoryScore));
	}
	
	void ACCHistoryScore() {
		GameObject history = transform.GetChild(0).GetChild(1).GetChild(3).gameObject;

		// On a new record this plays a sound, reports the KPI, shrinks the icon from
		// HistoryIconScale to 1 and shakes the root to y 6, then -6, then 0.
		if(historyScore < rewardsScore) {
			Player.sharedPlayer().recordBrokenAudio.Play();
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PAST_HIGHEST_POINT, 1);
			history.SetActive(true);
			history.transform.localScale = new Vector3(HistoryIconScale, HistoryIconScale, HistoryIconScale);
			historySequence.Append(HOTween.To(history.transform, historyIconTime, new TweenParms().Prop("localScale", Vector3.one, false).Ease(EaseType.EaseOutCirc)));
			
			historySequence.Append(HOTween.To(transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(transform.GetChild(0).localScale.x, 6, transform.GetChild(0).localScale.z), false).Ease(EaseType.Linear)));
			historySequence.Append(HOTween.To(transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(transform.GetChild(0).localScale.x, -6, transform.GetChild(0).localScale.z), false).Ease(EaseType.Linear)));
			historySequence.Append(HOTween.To(transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(transform.GetChild(0).localScale.x, 0, transform.GetChild(0).localScale.z), false).Ease(EaseType.Linear)));
			historySequence.Play();

			// Both branches wait historyIconTime + 3*shakeTime (0.5 s with the defaults) before
			// ShowPlayer, so the timing is the same with or without a record.
			historyWaitTime = HOTween.To(gameObject, historyIconTime + shakeTime * 3, new TweenParms().Prop("name", name, false).OnComplete(ShowPlayer));
		} else {
		
			historyWaitTime = HOTween.To(gameObject, historyIconTime + shakeTime * 3, new TweenParms().Prop("name", name, false).OnComplete(ShowPlayer));
		}
	}
	
	/// <summary>
	/// Activates the model and info slot for each card, plays the pop-in sequences built in
	/// SetPlayer, shows the new best if it is higher, and starts experience after 0.6 s.
	/// </summary>
	void ShowPlayer() {
		for(int i = 0; i < teamNumber; i++)
		{
			transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(2).GetChild(i).gameObject.SetActive(true);
		}

		modSequence.Play();
		nameSequence.Play();
		expSequence.Play();
		if(historyScore < rewardsScore) {
			transform.GetChild(0).GetChild(1).GetChild(2).GetComponent<UILabel>().text = rewardsScore.ToString();
		}

		accExpWaitTime = HOTween.To (gameObject, 0.6f, new TweenParms ().Prop ("name", name, false).OnComplete (ACCexperience));
	}
	
	void ACCexperience() {
		Debug.Log("aaaaaaaaaaaaaaaaaaaaa");

		//测试引导如果是第一次就不加经验，第一次玩回来直接加
		int guideIndex = ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex ();
		// Guide index 1 grants no experience. Indexes 3, 5 and 7 replace the earned amount with
		// fixed values.
		if (guideIndex == 1) {
			rewardsExp = 0;
		}
		//测试引导，马拉本将卡片变为满级
		if (guideIndex == 3 || guideIndex == 5) {
			rewardsExp = 27100;
		}
		//测试引导，让托尼变成四星
		if (guideIndex == 7) {
			rewardsExp = 7500;
		}

		isFiretAccExp = true;
		// Coins, best score and the guide step are stored once here, before the per-card loop.
		// This happens after the guide index was read above.
		RecordGameData();
		Transform expRoot = transform.GetChild (0).GetChild (2);


		for (int i = 0; i < teamNumber; i++) {
			UI2DSprite slot = expRoot.GetChild (i).GetChild (0).GetChild (0).GetComponent<UI2DSprite> ();
			UILabel levelLabel = expRoot.GetChild (i).GetChild(2).GetChild (0).GetComponent<UILabel> ();
			UILabel levelTextLabel = expRoot.GetChild (i).GetChild (2).GetChild (1).GetComponent<UILabel> ();
			UILabel expLabel = expRoot.GetChild (i).GetChild (2).GetChild (2).GetComponent<UILabel> ();
			UILabel expTextLabel = expRoot.GetChild (i).GetChild (2).GetChild (3).GetComponent<UILabel> ();
			//如果卡片级别满了 不增加经验 
			Card card = ServiceFactory.SharedFactory.GetCardService ().GetCard (continuousLinup [i]);
			int levelTop = ServiceFactory.SharedFactory.GetGameDataService ().GetTopLevelForStar (card.star);
			// Cards already at top level get no experience and keep the full bar set in SetPlayer.
			if (card.level == levelTop) {
				continue;
			}

			//经验条上方的数值
			int stageExpStart = card.exp;
			int stageStartLv = card.level;
			
			//将经验存储个服务器
			ServiceFactory.SharedFactory.GetCardService().SetCardExp(card.id,rewardsExp);
			
			int stageExpEnd  = card.exp;
			int levelDif = card.level - stageStartLv;
			float expDist =ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar,card.level);
			Debug.Log("当前卡ID="+card.id+" 当前等级="+card.level+" 当前经验="+card.exp +"/" +expDist+" 升了几级="+levelDif);

			// The level label's first child shows the experience gained. It and the two labels
			// below fade their alpha to 1.
			levelLabel.text = rewardsExp.ToString();
			HOTween.To(levelLabel ,expTextTweenTime,"alpha",1,false,EaseType.Linear,0);
			HOTween.To(levelTextLabel ,expTextTweenTime,"alpha",1,false,EaseType.Linear,0);
			HOTween.To(expLabel ,expTextTweenTime,"alpha",1,false,EaseType.Linear,0);
			

			// One entry per bar segment, levelDif+1 in all.
			int[] fromValues  = new int[levelDif+1];
			int[] toValues = new int[levelDif+1];

			// Segment 0 fills from the current width to 86. Each middle segment fills from 2 to
			// 86. The last segment fills to the new level's fraction. For one level-up from width
			// 50 to a final (int)(0.25*86+2) = 23, totaldistence is 36+21 = 57, so the segments
			// take 36/57*3 ≈ 1.89 s and 21/57*3 ≈ 1.11 s.
			for(int j = 0; j < levelDif+1; j++){
				float nextExp = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar,stageStartLv + j);
				//没有升级时候的情况
				if (levelDif == 0) {
					slot = expRoot.GetChild (i).GetChild (0).GetChild (0).GetComponent<UI2DSprite> ();
					fromValues [0] = slot.width; 
					// Without a level-up, one tween moves the bar to its new width over the whole
					// updateTime. For example, exp 100 of 200 gives (int)(0.5*86+2) = 45.
					toValues [0] = (int)(card.exp / nextExp * 86f + 2); 
					if (toValues [j] > expEndWidth) {
						toValues [j] = expEndWidth;
					}
					expWidthSequenceList [i].Append (HOTween.To (slot, updateTime, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
					Debug.Log (" Starwidth="+fromValues [0]+" endWitth="+toValues [0]+" updateTime="+updateTime);
				} else if (levelDif == 1) {//到升了一级的时候
					if (j == 0) {
						totaldistence = expEndWidth - slot.width + ((int)(card.exp / nextExp * 86f + 2) - expStartWidth);
						Debug.Log ("totaldistence=" + totaldistence);
					
						slot = expRoot.GetChild (i).GetChild (0).GetChild (0).GetComponent<UI2DSprite> ();
						fromValues [j] = slot.width;
						toValues [j] = expEndWidth; 
						if (toValues [j] > expEndWidth) {
							toValues [j] = expEndWidth;
						}
						float singleTime1 = (toValues [j] - fromValues [j]) * 1.0f / totaldistence * updateTime;
						expWidthSequenceList [i].Append (HOTween.To (slot, singleTime1, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
						// A zero-length tween drops the bar to width 0. Its OnComplete passes the
						// slot index and top level to AddTheLv, which raises the shown level.
						expWidthSequenceList [i].Append (HOTween.To (slot, 0, new TweenParms ().Prop ("width", 0, false).Ease (EaseType.Linear).OnComplete (AddTheLv, i, levelTop)));
						Debug.Log ("第一次: width=" + slot.width + " endWitth=" + toValues [j] + " updateTime=" + singleTime1);
					} else {
						fromValues [j] = 2;
						toValues [j] = (int)(card.exp / nextExp * 86f + 2);
						if (toValues [j] > expEndWidth) {
							toValues [j] = expEndWidth;
						}
						float singleTime1 = (toValues [j] - fromValues [j]) * 1.0f / totaldistence * updateTime;
						expWidthSequenceList [i].Append (HOTween.To (slot, singleTime1, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
						Debug.Log ("第二次: width=" + slot.width + " endWitth=" + toValues [j] + " updateTime=" + singleTime1);
					}
				} else if (levelDif > 1) {//到升了两级以上的时候
					if (j == 0) {
						//第一次先算出总长度
						totaldistence = expEndWidth - slot.width + ((int)(card.exp / nextExp * 86f + 2) - expStartWidth) + (83 + 1) * ( levelDif - 2) ;
						slot = expRoot.GetChild (i).GetChild (0).GetChild (0).GetComponent<UI2DSprite> ();
						fromValues [j] = slot.width;
						toValues [j] = expEndWidth; 
						if (toValues [j] > expEndWidth) {
							toValues [j] = expEndWidth;
						}
						float singleTime1 = (toValues [j] - fromValues [j]) * 1.0f / totaldistence * updateTime;
						expWidthSequenceList [i].Append (HOTween.To (slot, singleTime1, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
						expWidthSequenceList [i].Append (HOTween.To (slot, 0, new TweenParms ().Prop ("width", 0, false).Ease (EaseType.Linear).OnComplete (AddTheLv, i, levelTop)));
						Debug.Log ("name=" + slot.name + " width=" + slot.width + " endWitth=" + toValues [j] + " updateTime=" + singleTime1);
					} else if (0 < j && j < levelDif) {
						fromValues [j] = 2;
						toValues [j] = expEndWidth; 
						if (toValues [j] > expEndWidth) {
							toValues [j] = expEndWidth;
						}
						float singleTime2 = (toValues [j] - fromValues [j]) * 1.0f / totaldistence * updateTime;
						expWidthSequenceList [i].Append (HOTween.To (slot, singleTime2, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
						expWidthSequenceList [i].Append (HOTween.To (slot, 0, new TweenParms ().Prop ("width", 0, false).Ease (EaseType.Linear).OnComplete (AddTheLv, i, levelTop)));
						Debug.Log ("第二次name=" + slot.name + " width=" + slot.width + " endWitth=" + toValues [j] + " updateTime=" + singleTime2);
					} else if (j == levelDif) {
						fromValues [j] = 2;
						toValues [j] = (int)(card.exp / nextExp * 86f + 2); 
						if (toValues [j] > expEndWidth) {
							toValues [j] = expEndWidth;
						}
						float singleTime3 = (toValues [j] - fromValues [j]) * 1.0f / totaldistence * updateTime;
						expWidthSequenceList [i].Append (HOTween.To (slot, singleTime3, new TweenParms ().Prop ("width", toValues [j], false).Ease (EaseType.Linear)));
						Debug.Log ("第三次name=" + slot.name + " width=" + slot.width + " endWitth=" + toValues [j] + " updateTime=" + singleTime3);

					}
				}


			}

			//开启进度条的变化序列
			expWidthSequenceList[i].Play();
			Debug.Log("运行了 i ="+i);
		}
		//等级加一代表
		transform.GetChild(0).GetChild(6).gameObject.SetActive (true);
		transform.GetChild (0).GetChild (7).gameObject.SetActive (false);
		PlayHappyAnimation();
	}

	//清理经验条
	void CleanExpSlot(TweenEvent data) {
		int cardNumber = (int)((object[])data.parms)[0];

		UILabel level = transform.GetChild (0).GetChild (2).GetChild (cardNumber).GetChild (0).GetChild (1).GetChild (0).GetComponent<UILabel> ();
		int c = int.Parse(level.text);
		Debug.Log ("lv" + level.text);
		c += 1;
		level.text = c.ToString ();
		//等级加1
		transform.GetChild (0).GetChild (2).GetChild (cardNumber).GetChild (0).GetChild (0).GetComponent<UI2DSprite> ().width = expStartWidth;
		Debug.Log ("lv" + level.text);
		//经验条置为0
	}


	void OnExpPercentTweenUpdateCallBack(int idx)
	{
	}

	/// <summary>
	/// Runs every frame after Finish. It completes each stored tween still running and, during the
	/// count-up, snaps the totals so the next ACCScore step ends the count.
	/// </summary>
	public void CompletEveryThing() {
		if(upPanelSequence != null && !upPanelSequence.isComplete)
			upPanelSequence.Complete();
		if(upPanelWaitTime != null && !upPanelWaitTime.isComplete)
			upPanelWaitTime.Complete();
		if(resultStatus == ResultStatus.ACC_SCORE) {
			totalScore = rewardsScore;
			totalCoin = rewardsCoin;
		}
		if(fireWorksTweener != null && !fireWorksTweener.isComplete)
			fireWorksTweener.Complete();
		// The later phases are forced only once fireWorksTweener exists, which is after the
		// count-up ended.
		if(fireWorksTweener != null && !historySequence.isComplete)
			historySequence.Complete();
		if(fireWorksTweener != null && !historyWaitTime.isComplete)
			historyWaitTime.Complete();
		if(accExpWaitTime != null && !accExpWaitTime.isComplete)
			accExpWaitTime.Complete();
		if(fireWorksTweener != null && !modSequence.isComplete)
			modSequence.Complete();
		if(fireWorksTweener != null && !nameSequence.isComplete)
			nameSequence.Complete();
		if(fireWorksTweener != null && !expSequence.isComplete)
			expSequence.Complete();
		// Only the last card's bar sequence is checked, and if it is unfinished every card's bar
		// is completed.
		if(fireWorksTweener != null && !expWidthSequenceList[teamNumber-1].isComplete)
		{
			for(int i = 0; i < teamNumber; i++)
				expWidthSequenceList[i].Complete();
		}
		// Once the last card's bar is complete, the state is set to DO_NOTHING.
		if (expWidthSequenceList [teamNumber - 1].isComplete) {
			resultStatus = ResultStatus.DO_NOTHING;
		}
	}
	
	public void Finish() {
		// Hides root child 7 and lets Update start forcing the animations to their end.
		isFinish = true;
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
	}

	//Post the ScoreData to server
	public void UpdateScoreResult(UpdateScoreResult result){
		if(result == null){
			connectTimeOut = true;
			Debug.LogError("Update score result failed");
		}
		else{
			connectTimeOut = false;
			ServiceFactory.SharedFactory.GetEventLocalService().SetUserRankInEvent(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId(), result.userRank);
			Debug.Log ("Update score result success!");
		}

		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
			this.StartCoroutine(this.AfterUpdateScoreResult());
		});
	}


	/// <summary>
	/// On failure the group id -999 is stored, and PreUpdateScoreResult, seeing connectTimeOut,
	/// goes straight to the timeout handling.
	/// </summary>
	public void JoinEventCallback(JoinEventResult result){
		if (result == null) {
			Debug.LogError ("join event failed!!!");
			connectTimeOut = true;
			DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
				this.StartCoroutine(this.PreUpdateScoreResult(-999));
			});
		} else {
			connectTimeOut = false;
			DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
				this.StartCoroutine(this.PreUpdateScoreResult(result.groupId));
			});
		}

	}





	/// <summary>
	/// On timeout this marks the stored upload as unsent, shows the timeout page, hides parts of
	/// the info blocks, sets guide index -1 and posts a notification. On success it marks the
	/// upload sent, updates the event rank data and returns to the main UI.
	/// </summary>
	private IEnumerator AfterUpdateScoreResult(){
		int eventId = ServiceFactory.SharedFactory.GetEventLocalService ().ReadLastUnderwayEventId ();
		if (connectTimeOut) {
			ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(false);
			transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(true); 
			
			if(Info!=null)
				SetInfoIsActive(false); 
			
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
			
		}
	   else{
			ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(true);
			ServiceFactory.SharedFactory.GetEventLocalService().UpdateEventRankDataSuccess(eventId ); 
			GotoLoadUI();	 
		}
		
		yield return null;
	}





	/// <summary>
	/// Stores the group id for this user and event. It then uploads the score, or goes to the
	/// timeout handling when joining failed.
	/// </summary>
	private IEnumerator PreUpdateScoreResult(int groupId){
		int eventId = ServiceFactory.SharedFactory.GetEventLocalService ().ReadLastUnderwayEventId ();
		
		EventInfo eventInstance = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
		ServiceFactory.SharedFactory.GetEventLocalService ().SetUserGroupId (eventInstance.eventId, ServiceFactory.SharedFactory.GetUserService ().GetUserId (), groupId);
		if (!connectTimeOut) {
			UpdatingScoreResult(eventId);
		} else {
			StartCoroutine(AfterUpdateScoreResult());
		}
		
		yield return null;
	}


	/// <summary>
	/// Sends the parameters saved by UpdateEventData, so a retry resends the same stored data.
	/// </summary>
	private void UpdatingScoreResult(int eventId){
		UpdateScoreParam updateScoreParam = ServiceFactory.SharedFactory.GetEventLocalService ().ReadUPdateScoreParm ();
		new EventServiceAsync().updateScore(updateScoreParam,UpdateScoreResult);
	}


	/// <summary>
	/// Hides the timeout page and builds the upload from rewardsScore and the four lineup slots,
	/// where an empty slot is -1. It saves the upload, then joins the event first if no group is
	/// stored or uploads directly otherwise.
	/// </summary>
	public void UpdateEventData(){
		transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(false);
		
		if(Info!=null)
			SetInfoIsActive(true);
		
		
		IEventLocalService eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService ();
		int userId = ServiceFactory.SharedFactory.GetUserService ().GetUserId ();
		int eventId = eventLocalService.ReadLastUnderwayEventId ();
		int  groupId = eventLocalService.GetUserGroupId (eventId, userId);
		UpdateScoreParam updateScoreParam = new UpdateScoreParam ();
		updateScoreParam.eventId = eventId;
		updateScoreParam.userId = ServiceFactory.SharedFactory.GetUserService ().GetUserId ();
		updateScoreParam.score = rewardsScore;
		updateScoreParam.scoreMultiple = Player.sharedPlayer ().currentScoreMultiplier;
		int[] currentLineUp = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		if(currentLineUp[0] != -1) {
			updateScoreParam.member1 = ServiceFactory.SharedFactory.GetCardService().GetCard(currentLineUp[0]).characterId;
		} else 
			updateScoreParam.member1 = -1;
		if(currentLineUp[1] != -1) {
			updateScoreParam.member2 = ServiceFactory.SharedFactory.GetCardService().GetCard(currentLineUp[1]).characterId;
		} else 
			updateScoreParam.member2 = -1;
		if(currentLineUp[2] != -1) {
			updateScoreParam.member3 = ServiceFactory.SharedFactory.GetCardService().GetCard(currentLineUp[2]).characterId;
		} else 
			updateScoreParam.member3 = -1;
		if(currentLineUp[3] != -1) {
			updateScoreParam.member4 = ServiceFactory.SharedFactory.GetCardService().GetCard(currentLineUp[3]).characterId;
		} else
			updateScoreParam.member4 = -1;
		Debug.LogError (updateScoreParam.member1);
		Debug.LogError (updateScoreParam.member2);
		Debug.LogError (updateScoreParam.member3);
		Debug.LogError (updateScoreParam.member4);
		
		UpdateScoreParamJson scoreParamJson = new UpdateScoreParamJson();
		scoreParamJson.userId = updateScoreParam.userId;
		scoreParamJson.eventId = updateScoreParam.eventId;
		scoreParamJson.score = updateScoreParam.score;
		// The multiplier is sent as an integer in thousandths, so 1.5 becomes 1500.
		scoreParamJson.scoreMultiple = ((int)(updateScoreParam.scoreMultiple*1000));
		scoreParamJson.member1 = updateScoreParam.member1;
		scoreParamJson.member2 = updateScoreParam.member2;
		scoreParamJson.member3 = updateScoreParam.member3;
		scoreParamJson.member4 = updateScoreParam.member4;

		ServiceFactory.SharedFactory.GetEventLocalService ().SaveUpdateScoreParm (scoreParamJson);
		
		if (groupId <= -1) {//小组加入不成功，就是-1
			Debug.LogError("userId"+userId);
			Debug.LogError("eventId"+eventId);
			new EventServiceAsync().joinEvent(userId, eventId , JoinEventCallback);
		} else {
			UpdatingScoreResult(eventId);
		}
	}



	//结算后点击返回首页按钮
	public void ResultGoToHome(){
		PreviewLabs.PlayerPrefs.Flush();
		if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE) {
			Debug.LogError("进这里了么？");
			UpdateEventData();
		} else {
			GotoLoadUI();
		}
	}


	/// <summary>
	/// Restores the screen's hidden parts, shows the preloader and hands control back to the main
	/// UI.
	/// </summary>
	private void GotoLoadUI(){
		
		transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(false);
		
		if(Info!=null)
			SetInfoIsActive(true);
		preloader.SetActive(true);
		GameStarter.SharedGameStarter.ReturnUI();
	}


  /// <summary>
  /// Toggles children 1 and 7 of the first child of each of the three info blocks. Info must be
  /// set, and all three blocks must exist whatever the team size.
  /// </summary>
  public void SetInfoIsActive(bool isActive){
 		Info.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
		Info.transform.GetChild(0).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
		Info.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
		Info.transform.GetChild(1).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
		Info.transform.GetChild(2).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
		Info.transform.GetChild(2).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
  }



	//结算页面显示 
	public void ResultShow() {
		transform.GetChild (0).gameObject.SetActive (true);
	}
	//结算页面隐藏
	public void ResultHide() {
		transform.GetChild (0).gameObject.SetActive (false);
	}

	/// <summary>
	/// Counts non-empty entries, marked by anything other than -1, among the first three lineup
	/// slots. For example, 5, -1, 8 gives 2.
	/// </summary>
	int calculateTeamNumber() {
		int[] currentLinup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		int number = 0;
		for (int i = 0; i < 3; i++) {
			if (currentLinup[i] != -1)
				number++;
		}
		return number;
	}


	//加一个等级
	public void AddTheLv(TweenEvent cardNumber)
	{
		// parms[0] is the slot index and parms[1] the top level for the card's star.
		int i = (int)((object[])cardNumber.parms)[0];
		//获取卡片标签的实例
		UILabel levelLabel = transform.GetChild (0).GetChild (2).GetChild (i).GetChild (0).GetChild (1).GetChild (0).GetComponent<UILabel>();
		//读取标签目前显示的等级数
		int level = int.Parse(levelLabel.text);
		int levelTop = (int)((object[])cardNumber.parms)[1];

		//如果到达满级
		if (level == levelTop - 1) {
			levelLabel.text = "Max";
			levelLabel.fontSize = 16;
		} else {
			levelLabel.text = (level + 1).ToString();
		}
	}

	//各种记录数据
	void RecordGameData ()
	{
		Debug.LogError ("rewardsCoin   " + rewardsCoin);
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount (rewardsCoin);
		//记录历史最高分
		ServiceFactory.SharedFactory.GetUserInfoService().SetMaxScore(rewardsScore);
		//记录结算引导步骤
		ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
		Debug.Log("<color=teal>SaveGuideData:</color> "); 
		PreviewLabs.PlayerPrefs.Flush();
	}

	
}
