/*
 * Runs the revive offer shown after the player dies, moving through up to two timed choices before
 * giving up. StartRebirth picks the stage: a relay-tool revive if one is owned and still allowed,
 * otherwise a paid diamond revive, otherwise the real death. Each stage runs a three-second tween
 * whose completion clears that stage's chance flag and calls StartRebirth again, so an unanswered
 * offer falls through to the next one. A button click pauses the running timers, calls
 * Recoverchance to re-arm the flags for later deaths, hides the page and revives the player. The
 * diamond path freezes time during payment and resumes in one of the SDK pay callbacks.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class RebirthPageController : MonoBehaviour
{
	const float COUNT_DOWN_TIME = 3.0f;
	const int BLOOD_MAX_LENGTH = 120;

	/// <summary>
	/// Cost shown on the diamond button, indexed by diamondRebirthIndex, which RebirthSuccess
	/// clamps to 0..4 so it stays inside these five entries.
	/// </summary>
	private int[] needDiamondToRebirth = { 30, 30, 30, 30, 30 };

	/// <summary>
	/// Chance flags say whether an option may still be offered for the current death; StartRebirth
	/// and the timer callbacks clear them, and Recoverchance sets them again.
	/// </summary>
	private bool toolRebirthChance = true;
	private bool toolDieRushChance = true;
	private bool diamondRebirthChance = true; 

	/// <summary>
	/// Set when an option has been used; Recoverchance leaves the chance of a used option off, and
	/// only Start clears these, so each tool option is offered again only after Start runs.
	/// </summary>
	private bool isClickedToolRebirth = false; 
	private bool isClickedToolDieRush = false; 
	private bool isClickedDiamondRebirth = false; 

	private GameObject objToolRebirth;
	private GameObject objToolDierush;
	private GameObject objDiamondRebirth;
	private GameObject objNormalRebirth;

	private Tweener WaitTimeToolRebirth;
	private Tweener WaitTimeToolDieRush;
	private Tweener WaitTimeDiamondRebirth;
	private Tweener WaitTimeNormalRebirthContinue;

	private UISprite expWidth1TRebirth;
	private UISprite expWidth2DieRush;

	private UILabel diamondRebirthNeedCount;

	private IconCutOffBlendModifier circle;

	private GameObject pauseButton;
	private GameObject score;
	private GameObject rank;
	private GameObject coin;
	private GameObject beiShouController;

	private int diamondRebirthIndex = 0;

	public static string PAY_FOR_REBIRTH_COUNT_KEY = "PAY_FOR_REBIRTH_COUNT_KEY";

	// Use this for initialization
	void Start()
	{
		// Start registers for the pay results and the page show and hide notifications, then
		// resets every flag and caches objects by fixed child indices.
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SDK_PAY_SUCCESS);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SDK_PAY_FAIL);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SDK_PAY_CANCLE);

		diamondRebirthIndex = 0;

		toolRebirthChance = true;
		toolDieRushChance = true;
		diamondRebirthChance = true;

		isClickedToolRebirth = false; 
		isClickedToolDieRush = false; 
		isClickedDiamondRebirth = false; 

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);

		// These lookups rely on the prefab layout: the tool buttons sit under child 0, the diamond
		// panel is child 1, and the HUD items are children of the parent's child 1.
		objToolRebirth = transform.GetChild(0).GetChild(0).gameObject;
		objToolDierush = transform.GetChild(0).GetChild(1).gameObject;
		objDiamondRebirth = transform.GetChild(1).gameObject;
		
		objNormalRebirth = transform.GetChild(0).gameObject;

		expWidth1TRebirth = objToolRebirth.transform.GetChild(0).GetComponent<UISprite>();
		expWidth2DieRush = objToolDierush.transform.GetChild(0).GetComponent<UISprite>();
		
		diamondRebirthNeedCount = objDiamondRebirth.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<UILabel>();
		diamondRebirthNeedCount.text = needDiamondToRebirth[diamondRebirthIndex].ToString();

		circle = objDiamondRebirth.transform.GetChild(0).GetComponent<IconCutOffBlendModifier>();
		// Lowers the fading circle's material render queue to 1000, so it draws before geometry
		// that uses the default queues.
		circle.gameObject.renderer.material.renderQueue = 1000;

		pauseButton = this.transform.parent.transform.GetChild(1).transform.GetChild(0).gameObject;
		score = this.transform.parent.transform.GetChild(1).transform.GetChild(1).gameObject;
		rank = this.transform.parent.transform.GetChild(1).transform.GetChild(2).gameObject;
		coin = this.transform.parent.transform.GetChild(1).transform.GetChild(3).gameObject;
		beiShouController = this.transform.parent.transform.GetChild(1).transform.GetChild(4).gameObject;
	}
	
	public void StartRebirth()
	{
		// The die-rush chance is cleared on every entry, so only relay-tool revive, diamond revive
		// or the result can follow.
		toolDieRushChance = false;

		// The relay-tool stage needs both its chance flag and at least one LIFE_RELAY tool in
		// stock.
		int toolRebirthCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY);

		if(toolRebirthChance && toolRebirthCount > 0)
		{
				objNormalRebirth.SetActive(true);
				objToolDierush.SetActive(false);
				objDiamondRebirth.SetActive(false);		
			objToolRebirth.SetActive(false);

			if (toolRebirthChance)
			{
				objToolRebirth.SetActive(true);
				expWidth1TRebirth.width = BLOOD_MAX_LENGTH;
				// Shrinks the bar width from 120 to 18 in three seconds; ToolRebirthContinue then
				// clears toolRebirthChance.
				WaitTimeToolRebirth = HOTween.To(expWidth1TRebirth, COUNT_DOWN_TIME, new TweenParms().Prop("width", 18).Ease(EaseType.Linear).OnComplete(ToolRebirthContinue)) as Tweener;
			}

			if (toolRebirthChance && toolDieRushChance)
			{
				objToolRebirth.transform.localPosition = new Vector3(-100, 0, 0);
				objToolDierush.transform.localPosition = new Vector3(100, 0, 0);
			}
			else
			{
				objToolRebirth.transform.localPosition = Vector3.zero;
				objToolDierush.transform.localPosition = Vector3.zero;
			}

			// Tweening this object's name to its current value changes nothing and serves only as
			// a three-second timer; NormalRebirthContinue then calls StartRebirth again, which
			// goes on to the diamond offer once toolRebirthChance is clear.
			WaitTimeNormalRebirthContinue = HOTween.To(this, COUNT_DOWN_TIME, new TweenParms().Prop("name", transform.name).Ease(EaseType.Linear).OnComplete(NormalRebirthContinue)) as Tweener;
		}
		else if (diamondRebirthChance)
		{
				// The diamond offer hides the HUD, and DiamondRebirthContinue or RebirthSuccess
				// show it again.
				pauseButton.SetActive(false);
				score.SetActive(false);
				rank.SetActive(false);
				coin.SetActive(false);
				beiShouController.SetActive(false);
			
			objToolDierush.SetActive(false);
			objToolRebirth.SetActive(false);
			objDiamondRebirth.SetActive(true);

			circle.alpha = 1;
			// Fades the circle from alpha 1 to 0 in three seconds; if nothing is paid,
			// DiamondRebirthContinue clears diamondRebirthChance and calls StartRebirth, which now
			// reaches GotoResult.
			WaitTimeDiamondRebirth = HOTween.To(circle, 3f, new TweenParms().Prop("alpha", 0)
				.Ease(EaseType.Linear).OnComplete(DiamondRebirthContinue)) as Tweener;
		}
		else
		{
			GotoResult();
		}
	}
		
	public void ToolRebirthContinue()
	{
		toolRebirthChance = false;
	}

	public void ToolDieRushContinue()
	{
		toolDieRushChance = false;
	}

	public void NormalRebirthContinue()
	{
		StartRebirth();
	}

	public void DiamondRebirthContinue()
	{
		pauseButton.SetActive(true);
		score.SetActive(true);
		rank.SetActive(true);
		coin.SetActive(true);
		beiShouController.SetActive(true);

		diamondRebirthChance = false;
		StartRebirth();
	}

	void RebirthPageShow()
	{
		StartRebirth();
	}
	void RebirthPageHide()
	{
		objToolRebirth.SetActive(false);
		objToolDierush.SetActive(false);
		objDiamondRebirth.SetActive(false);
		objNormalRebirth.SetActive(false);
	}

	public void toolRebirthButtonClick()
	{
		// Both timers are paused before they finish, so their callbacks cannot move the page on to
		// the next offer after the revive.
		WaitTimeNormalRebirthContinue.Pause();
		WaitTimeToolRebirth.Pause();
		ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.LIFE_RELAY, -1);
		
		//  时时数据
		Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_LIFE_JIELI_USE, 1);

		// Marked as used before Recoverchance, so that call does not restore the relay chance.
		isClickedToolRebirth = true;

		Recoverchance();

		toolRebirthChance = false;
		RebirthPageHide();
		
		Reberth();
	}
	
	public void toolDierushButtonClick()
	{
		WaitTimeToolRebirth.Pause();
		WaitTimeNormalRebirthContinue.Pause();
		isClickedToolDieRush = true;
		
		Recoverchance();
		
		toolDieRushChance = false;
		RebirthPageHide();

		DeathRush();
	}

	private bool isPaySuccess = false;

	public void SDKPaySuccess()
	{
		// isPaySuccess works as a pending-payment flag set by DiamondRebirthButtonClick; pay
		// results that arrive without a request from this page are ignored.
		if(isPaySuccess == false)
		{
			return;
		}

		RebirthSuccess();

		// Undoes the time freeze set when the payment began.
		Time.timeScale = 1;

		isPaySuccess = false;
	}

	public void SDKPayFail()
	{
		if(isPaySuccess == false)
		{
			return;
		}

		ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "支付失败", false);
		Time.timeScale = 1;

		isPaySuccess = false;
	}

	public void SDKPayCancle()
	{
		if(isPaySuccess == false)
		{
			return;
		}

		ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "支付取消", false);
		Time.timeScale = 1;

		isPaySuccess = false;
	}

	public void DiamondRebirthButtonClick()
	{
		isPaySuccess = true;
		// Freezes game time while the payment runs; each of the three pay callbacks sets it back
		// to 1.
		Time.timeScale = 0;
		CTCCSDK.SharedCTCCSDK.Pay("TOOL7");
	}

	public void RebirthSuccess()
	{
		// The cost index moves up after each paid revive and stays at the last entry: at 4 it
		// becomes 5 and is clamped back to 4.
		diamondRebirthIndex++;
		if(diamondRebirthIndex > 4)
		{
			diamondRebirthIndex = 4;
		}

		diamondRebirthNeedCount.text =needDiamondToRebirth[diamondRebirthIndex].ToString();

		pauseButton.SetActive(true);
		score.SetActive(true);
		rank.SetActive(true);
		coin.SetActive(true);
		beiShouController.SetActive(true);

		// Stops the fade so DiamondRebirthContinue cannot end the offer after a paid revive.
		WaitTimeDiamondRebirth.Pause();
		
		isClickedDiamondRebirth = true;
		
		// The diamond chance is restored without condition, so a paid revive can be offered again
		// on a later death.
		Recoverchance();
		
		RebirthPageHide();

		Reberth();

		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_REVIVE_USE, 1);
	}

	void Recoverchance()
	{
		// Unused options are armed again and their bars reset to the end width of 18.
		if (!isClickedToolRebirth)
		{
			toolRebirthChance = true;
			expWidth1TRebirth.width = 18;
		}
		
		if (!isClickedToolDieRush)
		{
			toolDieRushChance = true;
			expWidth2DieRush.width = 18;
		}
		
		diamondRebirthChance = true;
	}
	
	public void Reberth()
	{
		// Respawns at the relive point with three seconds of invincibility, then posts
		// INGAME_RETURN_GAME to leave the revive page.
		Player.sharedPlayer().RelivePointRestart();
		Player.sharedPlayer().InvincibleStart(3);
		// 播放无敌语音
		Player.sharedPlayer().diamonRevivedAudio.Play();

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_RETURN_GAME);
	}

	public void DeathRush()
	{
		Player.sharedPlayer().DeathRush();
		
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_RETURN_GAME);
		// Player control is turned off after the rush has started and the return-to-game notice
		// has been posted.
		Player.sharedPlayer().isControl = false;
	}
	
	void GotoResult()
	{
		Player.sharedPlayer().ActualDie();
	}
}
