/*
 * Runs one tool's countdown widget with several parallel tweens of equal length. StartCountDown
 * fades a mask out, slides a line and a time label down, counts the label value to zero, and
 * changes the line's width in three steps. When the fade ends, the widget posts its id from its
 * name and hides itself. Widgets with higher ids then move up one slot. Pause, play and kill
 * notifications act on all the tweens together, and Update tracks the remaining time to spawn an
 * end effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ToolTimerSelfControl : MonoBehaviour
{
	/// <summary>
	/// When an earlier widget ends, each later one moves up by this amount, the stack's spacing.
	/// </summary>
	private const float spaceY = ToolTimerController.spaceY;

	private Tweener toolTimerTweener;

	private Tweener toolTimerLine;

	private Tweener toolTimervalueTweener;

	private Tweener toolTimerValue;

	private IconCutOffBlendModifier mask;

	private GameObject line;

	private UILabel shieldTimeValueLabel;

	private float lineStart = 47.5f;

	private float lineEnd = -47.5f;

	private float TimeValuePostionStart = 56f;

	private float TimeValuePostionEnd = -40f;

	private Sequence propLineTweenerSeq;

	private GameObject test;

	private float totalTime;

	private bool isPlayer;
	
	private float _propTimeValue;

	/// <summary>
	/// Written by a tween, so each change also writes the label text with one decimal: 7 becomes
	/// "7.0 s".
	/// </summary>
	public float propTimeValue
	{
		get
		{
			return _propTimeValue;
		}
		set
		{
			_propTimeValue = value;
			transform.GetChild(4).GetComponent<UILabel>().text = value.ToString("f1") + " s"; 
		}
	}

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_COUNTDOWN_OVER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_DELETE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_PAUSE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);
		isPlayer = false;
	}

	void Update()
	{
		// Counts down with Player.dt only while the game is not paused; under 2.6 s remaining, the
		// end particle is spawned once, guarded by isPlayer.
		if (totalTime != 0)
		{
			if(!Player.sharedPlayer().isPause){
			totalTime -= Player.dt;
			if (totalTime < 2.6f && !isPlayer){
				CreateToolOverParicle();
				isPlayer = true;
			}
			}
		}
	}

	public void ToolTimerPause()
	{
		// All five tweens are created together in StartCountDown, so a null toolTimerTweener means
		// no countdown has started yet.
		if(toolTimerTweener == null)
		{
			return;
		}
		toolTimerTweener.Pause();
		toolTimerLine.Pause();
		toolTimervalueTweener.Pause();
		toolTimerValue.Pause();
		propLineTweenerSeq.Pause();
	}

	public void ToolTimerPlay()
	{
		if(toolTimerTweener == null)
		{
			return;
		}
		toolTimerTweener.Play();
		toolTimerLine.Play();
		toolTimervalueTweener.Play();
		toolTimerValue.Play();
		propLineTweenerSeq.Play();
	}

	public void StartCountDown(float time)
	{
		// Kills the previous tweens before a restart, so they stop driving the same properties as
		// the new ones.
		if(toolTimerTweener != null)
		{
			toolTimerTweener.Kill();
			toolTimerLine.Kill();
			toolTimervalueTweener.Kill();
			toolTimerValue.Kill();
			propLineTweenerSeq.Kill();
		}
		
		totalTime = time;
		isPlayer = false;
		//开启新的计时器
		mask = transform.GetChild(1).GetComponent<IconCutOffBlendModifier>();
		mask.alpha = 1;
		line = transform.GetChild(2).gameObject;
		test = line;
		// Line, label and mask go back to their start values, because the tweens run from the
		// current values to their ends.
		line.transform.localPosition = new Vector3(1, lineStart, 0);
		shieldTimeValueLabel = transform.GetChild(4).GetComponent<UILabel>();
		shieldTimeValueLabel.transform.localPosition = new Vector3(0, TimeValuePostionStart, 0);
		shieldTimeValueLabel.text = time.ToString();
		shieldTimeValueLabel.gameObject.SetActive(false);

		propLineTweenerSeq = new Sequence();
		
		// Only this tween has a completion callback, so the end of the mask fade marks the end of
		// the countdown.
		toolTimerTweener = HOTween.To(mask, time, new TweenParms().Prop("alpha", 0)
								  .Ease(EaseType.Linear).OnComplete(PostChangePositionNotif)) as Tweener;
		
		toolTimerLine = HOTween.To(line.transform, time, new TweenParms().Prop("localPosition", new Vector3(1, lineEnd, 0))
											  .Ease(EaseType.Linear)) as Tweener;
		
		toolTimervalueTweener = HOTween.To(shieldTimeValueLabel.transform, time, new TweenParms().Prop("localPosition", new Vector3(0, TimeValuePostionEnd, 0))
											  .Ease(EaseType.Linear)) as Tweener;

		// Set before the tween so that it counts down from the full duration.
		propTimeValue = time;

		toolTimerValue =HOTween.To(this, time, new TweenParms().Prop("propTimeValue", 0)
											  .Ease(EaseType.Linear)) as Tweener;

		StartCoroutine(ShowTimeValue());
		// Width steps over 11%, 78% and 11% of the duration add up to the whole countdown: with 10
		// s that is 1.1 s to 98, 7.8 s held at 98, then 1.1 s down to 80.
		propLineTweenerSeq.Append(HOTween.To(line.GetComponent<UISprite>(), time * 0.11f, new TweenParms().Prop("width", 98)
				           .Ease(EaseType.Linear)));
		propLineTweenerSeq.Append(HOTween.To(line.GetComponent<UISprite>(), time * 0.78f, new TweenParms().Prop("width", 98)
				           .Ease(EaseType.Linear)));
		propLineTweenerSeq.Append(HOTween.To(line.GetComponent<UISprite>(), time * 0.11f, new TweenParms().Prop("width", 80)
				           .Ease(EaseType.Linear)));
		propLineTweenerSeq.Play();
	}

	public void PostChangePositionNotif()
	{
		Hashtable hash = new Hashtable();
		// The name is the sequence number given by ToolTimerController, so it always parses as an
		// integer.
		int index = int.Parse(name);
		hash.Add("id", index);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_COUNTDOWN_OVER, hash);

		transform.gameObject.SetActive(false);
	}

	public void ToolCountdownOver(Notification notif)
	{
		int index = int.Parse(notif.data["id"].ToString());
		// Only widgets with a larger id, which sit lower in the stack, move up one slot: if ids 3,
		// 4 and 5 are showing and 3 ends, 4 and 5 each rise by 116.
		if (int.Parse(name) > index)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + spaceY, transform.localPosition.z);
		}
	}
	public void ToolTimerKill()
	{
		if (transform.childCount > 2)
		{
			if (toolTimerTweener != null)
			{
				// Completing the mask tween jumps it to its end, which runs
				// PostChangePositionNotif and hides the widget.
				toolTimerTweener.Complete();
				toolTimerTweener.Complete();
				toolTimerLine.Complete();
				toolTimervalueTweener.Complete();
				toolTimerValue.Complete();
				propLineTweenerSeq.Complete();
			}
		}
	}

	private IEnumerator ShowTimeValue()
	{
		// The time label is hidden at the start and shown after 1.5 s.
		yield return new WaitForSeconds(1.5f);
		shieldTimeValueLabel.gameObject.SetActive(true);
	}

	private void CreateToolOverParicle()
	{
		GameObject obj =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/daojuanniuxiaoshi");
		obj.transform.parent = transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		// The pooled effect is parented to the widget and handed back to the pool after four
		// seconds.
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(obj, 4f);
	}
}
