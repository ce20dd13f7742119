/*
 * Offers a start-of-run rush button for a limited time and starts the rush once the player has
 * control. Start shows the button for ten seconds if a DIE_RUSH tool is owned. It also reads
 * whether a skill grants a rush without using a tool. Update waits for Player.isControl, then
 * fires the rush once. A tool is used up only when the rush comes from the button and the skill
 * does not grant it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class StartRushController : MonoBehaviour
{
	private Vector3 startPostion = new Vector3(0, -420, 0);
	private bool isStartRushClicked = false;
	private UISprite timeSlier;
	private Tweener sliderTweenr;
	private float time = 10;
	private bool isCanRushWithoutIcon = false;
	
	void Start()
	{
		timeSlier = transform.GetChild(0).transform.GetChild(0).transform.
			GetChild(0).transform.GetChild(0).GetComponent<UISprite>();
		int checkCount = CheckStartRushCount();

		int gradeUpCount = CheckGradeUpCount();

		// With no SCORE_MULTIPLIER_UP tool owned, the parent panel is moved to y -420.
		if(gradeUpCount == 0)
		{
			this.transform.parent.localPosition = startPostion;
		}

		this.transform.GetChild(0).gameObject.SetActive(false);
		if(checkCount > 0)
		{
			this.transform.GetChild(0).gameObject.SetActive(true);
			StartRushButtonShow();
		}

		// When this is true, Update rushes on its own at the first frame with control, even if the
		// button was never pressed.
		isCanRushWithoutIcon = ServiceFactory.SharedFactory.GetSkillService().GetIfcanDierushFromMyserious();
	}
	
	void Update()
	{
		if (isStartRushClicked)
		{
			// The click is kept until the player can be controlled, because the rush is only
			// started at that point.
			if (Player.sharedPlayer().isControl)
			{
				Player.sharedPlayer().DeathRush();
				isStartRushClicked = false;
				if(!isCanRushWithoutIcon)
				{
					ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.DIE_RUSH, -1);
					ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_START_SPRINT_USE, 1);
				}
				
				// Clearing this makes the else branch below stop firing after a rush from the
				// button.
				isCanRushWithoutIcon = false;
			}
		}else if(isCanRushWithoutIcon)
		{
			if(Player.sharedPlayer() != null && Player.sharedPlayer().isControl)
			{
				Player.sharedPlayer().DeathRush();
				isCanRushWithoutIcon = false;
				this.transform.GetChild(0).gameObject.SetActive(false);
			}
			
		}
	}
	
	public void StartRushToGo()
	{
		isStartRushClicked = true;
		
		// The feedback effect is parented to the button at z 1000; WaitPlayFX hides the button
		// after 0.1 s and destroys the effect two seconds later.
		GameObject gameObject = Instantiate(Resources.Load("particles/kaijudaojufankui")) as GameObject;
		
		gameObject.transform.parent = this.transform.GetChild(0);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		gameObject.transform.localPosition = new Vector3(0,0,1000);
		StartCoroutine(WaitPlayFX(gameObject));
	}

	public int CheckStartRushCount()
	{
		int count = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH);

		return count;
	}

	public int CheckGradeUpCount()
	{
		int count = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP);

		return count;
	}

	public void StartRushButtonShow()
	{
		// Shrinks the slider width to 18 over `time` seconds (10), then hides the button through
		// StartRushButtonHide.
		sliderTweenr = HOTween.To(timeSlier, time, new TweenParms().Prop("width", 18)
                          .Ease(EaseType.Linear).OnComplete(StartRushButtonHide)) as Tweener;
	}

	public void StartRushButtonHide()
	{
		this.transform.GetChild(0).gameObject.SetActive(false);
	}

	private IEnumerator WaitPlayFX(GameObject fx)
	{
		yield return new WaitForSeconds(0.1f);
		this.transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		Destroy(fx);
	}

}
