/*
 * Shows a time-limited panel offering a score-multiplier tool at the start of a run, and applies
 * and consumes that tool when the player uses it. Start hides the first child panel and shows it
 * again, with a shrinking timer sprite, only when the tool service reports at least one such tool.
 * GradeUpToGo only records the use and plays an effect. Update applies the bonus later, once the
 * player has control, so a click made before control is held stays pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class GradeUpControl : MonoBehaviour {

		private bool isGradeUpClicked;

		private UISprite timeSlier;

		private Tweener sliderTweenr;
		/// <summary>
		/// Duration in seconds of the timer tween.
		/// </summary>
		private float time = 10;

		private Vector3 startPostion = new Vector3 (0, -420, 0);

		
	
		void Start () {
		// The timer sprite is found by taking the first child four levels deep, so reordering
		// those children breaks this lookup.
		timeSlier = transform.GetChild (0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
		transform.GetChild (0).gameObject.SetActive (false);
		int gradeUpCount =  CheckGradeUpCount();
		int startRushCount = CheckStartRushCount();
		if(startRushCount == 0)
		{
			// Only when the player has no DIE_RUSH tools is the parent moved to (0, -420, 0).
			transform.parent.localPosition = startPostion;
		}
		if(gradeUpCount > 0)
		{
			transform.GetChild (0).gameObject.SetActive (true);
			GradeUpButtonShow();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared in the same step, so each click starts the bonus and consumes a tool
		// once.
		if(isGradeUpClicked && Player.sharedPlayer().isControl)
		{
			Player.sharedPlayer().StartScoreMultiplierBonus();
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH);
			isGradeUpClicked = false;
			// Subtracts one tool through the service.
			ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP,-1);
		}
	
	}

	public void GradeUpToGo()
	{
		isGradeUpClicked = true;
		Player.sharedPlayer ().isUseGradeUp = true;
		GameObject gradeUp = Instantiate(Resources.Load("particles/kaijudaojufankui")) as GameObject;
		gradeUp.transform.parent = transform.GetChild(0);
		gradeUp.transform.localScale = new Vector3(1,1,1);
		gradeUp.transform.localPosition = new Vector3(0,0,1000);
		StartCoroutine (WaitPlayFX (gradeUp));
	}
	
	//用于判断提分器是否存在
	public int CheckGradeUpCount()
	{
		int gradeUpCount = ServiceFactory.SharedFactory.GetToolService ().GetToolCount (TOOL_TYPE.SCORE_MULTIPLIER_UP);
		return gradeUpCount;
	}
	
	//用于判断起跑道具是否存在
	public int CheckStartRushCount()
	{
		int startRushCount = ServiceFactory.SharedFactory.GetToolService ().GetToolCount (TOOL_TYPE.DIE_RUSH);
		return startRushCount;
	}
	//用于显示页面
	public void GradeUpButtonShow()
	{
		// Tweens the sprite width linearly to an absolute 18 (the false flag means not relative)
		// over 10 seconds, then hides the panel.
		sliderTweenr = HOTween.To (timeSlier, time, new TweenParms ().Prop ("width",18,false).Ease (EaseType.Linear).OnComplete(GradeUpButtonHide));
	}
	
	//用于隐藏页面
	public void GradeUpButtonHide()
	{
		transform.GetChild (0).gameObject.SetActive (false);
	}

	IEnumerator WaitPlayFX (GameObject fx)
	{
		// The panel hides 0.1 s after the click, and the effect parented to it is destroyed 2 s
		// after that.
		yield return new WaitForSeconds(0.1f);
		transform.GetChild (0).gameObject.SetActive (false);
		yield return new WaitForSeconds(2f);
		Destroy(fx);
	}

}
