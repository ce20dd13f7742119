/*
 * Rebuilds the milestone bar at the top of an event page from an EventInfo. It places one mark per
 * landmark prize along a 482-unit track, each with a distance label, a completion tick and a
 * reward icon, and then sets the progress bar width and a hint for the next distance. Completion
 * and progress come from the task service, and each mark's event task id is looked up by mark
 * index through the event local service. When asked to pay prizes, it claims the first completed
 * unclaimed mark and starts a coroutine that plays a tick effect and then posts the reward panel
 * notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventMilestoneRefresh : MonoBehaviour
{
	
	/// <summary>
	/// This position is reset at the start of each RefreshMilestone call; mark i sits at its x plus
	/// (i + 1) steps.
	/// </summary>
	private Vector3 initialPosition1; //0级完成状态初始化坐标
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Waits 0.15 s and places a particle at the mark's tick child. After another second it shows
	/// the tick, removes the particle and posts the reward panel with this task and event id,
	/// flagged as not a rank prize.
	/// </summary>
	private IEnumerator YieldShowCompleteMark(
		GameObject lastCompleteScaleMark,Task eventTask, int eventId)
	{
		yield return new WaitForSeconds(0.15f);
		GameObject texiao=(GameObject)GameObject.Instantiate(Resources.Load("particles/dagou"));
		texiao.transform.parent=lastCompleteScaleMark.transform.transform;
		texiao.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		texiao.transform.localPosition=new Vector3(lastCompleteScaleMark.transform.GetChild(1).localPosition.x,
			lastCompleteScaleMark.transform.GetChild(1).localPosition.y, 
			lastCompleteScaleMark.transform.GetChild(1).localPosition.z);
		yield return new WaitForSeconds(1.0f);
		lastCompleteScaleMark.transform.GetChild(1).gameObject.SetActive(true);
		Destroy(texiao);
		Hashtable data = new Hashtable();
		data.Add(EventLocalService.IS_RANK_PRIZE_KEY, false);
		data.Add(TaskService.GET_REWARD_TASK_KEY,eventTask);
		data.Add(EventPageActiveController.EVENT_ID_KEY,eventId);
		NotificationCenter.DefaultCenter.PostNotification(this,
				NotificationConstant.UI_GET_REWARD_PANEL_SHOW, data);
	}
	
	//刷新页面顶端积分里程碑信息
	public void RefreshMilestone(EventInfo eventInstance , bool giveEventMarkPrize){
		initialPosition1 = new Vector3(-240f,2.7f,0f);
		//析构旧的有效对象
		GameObject ScaleBar = transform.GetChild(0).gameObject;
		for(int i = 0; i< ScaleBar.transform.childCount; i++){
			Destroy(ScaleBar.transform.GetChild(i).gameObject);
		}
		// Destroy is deferred, so the old marks are detached here. The new marks then become the
		// bar's children from index 0, which the reward loop relies on when it calls GetChild(i).
		ScaleBar.transform.DetachChildren();
		
		//生成每个阶段的里程碑
		float intervalOfScaleMark = 482f / eventInstance.eventLandMarkPrize.Count;
		for(int i = 0 ; i < eventInstance.eventLandMarkPrize.Count ; i++){
			GameObject ClonedObj = (GameObject) Instantiate(Resources.Load("UI/Event/scaleMark"));
			// Marks are named by distance, not by index; later code finds them by child index.
			ClonedObj.name = eventInstance.eventLandMarkPrize[i].markCount.ToString();
			ClonedObj.transform.parent = ScaleBar.transform;
			ClonedObj.transform.localPosition = new Vector3(initialPosition1.x + (i+1) * intervalOfScaleMark,
															initialPosition1.y,
															initialPosition1.z);
			ClonedObj.transform.localScale = Vector3.one;
			
			//设置每阶段里程碑的显示信息
			Transform label1 = ClonedObj.transform.GetChild(0);
			Transform label2 = ClonedObj.transform.GetChild(1);
			label1.GetComponent<UILabel>().text = string.Format("{0:#,0}",eventInstance.eventLandMarkPrize[i].markCount)
				+ "米";
			//调整L形标记坐标
			if(ClonedObj.transform.localPosition.x > 200){
				label1.localPosition = new Vector3(label1.localPosition.x-22f,label1.localPosition.y,label1.localPosition.z);
				label2.localPosition = new Vector3(label2.localPosition.x-22f,label2.localPosition.y,label2.localPosition.z);
			}
		
			
			//刷新各个节点任务状态
			ClonedObj.transform.GetChild(1).gameObject.SetActive( ServiceFactory.SharedFactory.GetTaskService().
					GetTaskIsComplete(ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(eventInstance.eventId, i)));
			//增加对奖励类型的监测，宠物和道具多图片处理
			string type = eventInstance.eventLandMarkPrize[i].markPrize[0].type;
			string targetStr = type;
			// Only the first letter of the first prize's type picks the layout. "t" is a resource
			// shown with a sprite and a count label, while "c", "b" and "p" get a prefab from
			// RewardService placed under the image slot. The full string stays in targetStr for
			// the lookups.
			type = type.Substring(0,1);
			GameObject rewardImgObj= ClonedObj.transform.GetChild(2).gameObject;
			ClonedObj.transform.GetChild(4).GetComponent<UILabel>().text = "X" + eventInstance.eventLandMarkPrize[i].markPrize[0].count;
			//是否为资源与显示对应图片
			if(type.Equals("t"))//是否为资源
			{
				string[] rewardSprite= RewardService.GetRewardSprite(eventInstance.eventLandMarkPrize[i].markPrize[0].type,false);
				rewardImgObj.GetComponent<UISprite>().spriteName = rewardSprite[1];
				// These four resource types show the sprite pair's first entry as the label text
				// instead of the count, and get a 54-unit icon raised by 9; t013 and t014 then
				// override the size to 45 by 53.
				if(targetStr.Equals("t011")||targetStr.Equals("t012")||targetStr.Equals("t013")||targetStr.Equals("t014"))
				{
					GameObject rewardObj= ClonedObj.transform.GetChild(2).gameObject;
					ClonedObj.transform.GetChild(4).GetComponent<UILabel>().text =rewardSprite[0];
					rewardObj.GetComponent<UISprite>().width = 54;
					rewardObj.GetComponent<UISprite>().height = 54;
					rewardObj.transform.localPosition= new Vector3(rewardObj.transform.localPosition.x,
						rewardObj.transform.localPosition.y + 9.0f,rewardObj.transform.localPosition.z);
					if(targetStr.Equals("t013")||targetStr.Equals("t014"))
					{
						rewardObj.GetComponent<UISprite>().width = 45;
						rewardObj.GetComponent<UISprite>().height = 53;
					}
				}
			}
			else//是否为宠物或道具
			{
				// Non-resource rewards hide the base sprite and drop the count label. Each type
				// then scales its prefab and adjusts a label found at its own child index (0, 7 or
				// 5).
				rewardImgObj.GetComponent<UISprite>().enabled = false;
				Destroy(ClonedObj.transform.GetChild(4).gameObject);
				GameObject targetobj = RewardService.GetRewardGameObject(targetStr);
				if(type.Equals("c")){
					targetobj.transform.parent = rewardImgObj.transform;
					rewardImgObj.transform.localPosition = new Vector3(rewardImgObj.transform.localPosition.x,
						rewardImgObj.transform.localPosition.y + 8.0f,rewardImgObj.transform.localPosition.z);
					Transform littlelabel2 = targetobj.transform.GetChild(0);
					littlelabel2.GetComponent<UILabel>().fontSize = 30;
					littlelabel2.localPosition = new Vector3(littlelabel2.localPosition.x,
						littlelabel2.localPosition.y - 4f,littlelabel2.localPosition.z);
					targetobj.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
					targetobj.transform.localPosition = Vector3.zero;
				}else if(type.Equals("b")){
					targetobj.transform.parent = rewardImgObj.transform;
					rewardImgObj.transform.localPosition = new Vector3(rewardImgObj.transform.localPosition.x,
						rewardImgObj.transform.localPosition.y + 5.5f,rewardImgObj.transform.localPosition.z);
					Transform littlelabel2 = targetobj.transform.GetChild(7);
					littlelabel2.GetComponent<UILabel>().fontSize = 24;
					targetobj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					targetobj.transform.localPosition = Vector3.zero;
				}else if(type.Equals("p")){
					targetobj.transform.parent = rewardImgObj.transform;
					rewardImgObj.transform.localPosition = new Vector3(rewardImgObj.transform.localPosition.x+6.5f,
						rewardImgObj.transform.localPosition.y + 3.0f,rewardImgObj.transform.localPosition.z);
					Transform littlelabel2 = targetobj.transform.GetChild(5);
					littlelabel2.GetComponent<UILabel>().fontSize = 35;
					littlelabel2.localPosition = new Vector3(littlelabel2.localPosition.x,
						littlelabel2.localPosition.y - 16f,littlelabel2.localPosition.z);
					targetobj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
					targetobj.transform.localPosition = Vector3.zero;
				}
				
			}
			
			
			//最后一位的标记位置不显示
			if(i == (eventInstance.eventLandMarkPrize.Count - 1)){
				ClonedObj.transform.GetChild(3).gameObject.SetActive(false);
			}
		}
		
		//设置进度条
		IEventLocalService eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService();
		float fillPercent = 0f;
		int MaxIndex = eventInstance.eventLandMarkPrize.Count;
		
		//computer fillPercent for progess bar
		int preTaskIndex = -1; //the index onf last complete task
		// Keeps the highest completed index, even when an earlier mark is incomplete; with 4 marks
		// and mark 1 the highest done, fillPercent is 2/4 = 0.5.
		for(int i = 0 ; i < MaxIndex ; i ++){
			Task targetTask = eventLocalService.GetAssignEventTask(eventLocalService.GetEventTaskIdByEventId(eventInstance.eventId,i));
			if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(targetTask.id)){
				fillPercent =  ((float)i+1)/ (float) MaxIndex;
				preTaskIndex = i;
			}
		}
		
		//computer additional part of fillPercent
		float adFillPercent = 0f;
		// Adds the part of the next segment already covered. If no mark is complete, preTaskIndex
		// stays -1, and when that lookup yields null the earlier target counts as 0.
		if(fillPercent < 1.0f){
			Task preTask = eventLocalService.GetAssignEventTask(eventLocalService.GetEventTaskIdByEventId(eventInstance.eventId,preTaskIndex));
			Task targetTask = eventLocalService.GetAssignEventTask(eventLocalService.GetEventTaskIdByEventId(eventInstance.eventId,preTaskIndex+1));
			float targetProgressCount =  ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(targetTask.id);
			float preTargetCount = 0f;
			if(preTask != null){
				preTargetCount = preTask.targetCount;
			}
			float devideTargetCount = targetTask.targetCount - preTargetCount;
			// Example with 4 marks: mark 0 is done at target 1000, the next target is 2000 and
			// progress is 1500, giving (1500 - 1000) / 1000 * 0.25 = 0.125, so fillPercent becomes
			// 0.375.
			adFillPercent = (targetProgressCount - preTargetCount) / devideTargetCount * (1f/MaxIndex);
		}
		
		//update progress bar
		fillPercent = fillPercent + adFillPercent;
		// Continuing the example, 482 * 0.375 = 180.75 truncates to 180, and an unfinished bar
		// gets 8 more, giving 188; a full bar stays exactly 482.
		int fillLength = (int) (482 *  fillPercent);
		if(fillPercent < 1.0f){
			fillLength = fillLength + 8;
		}
		
		//防止溢出
		if(fillLength > 482){
			// Pulls an overshoot back: 486 becomes 486 - (8 - 4) = 482.
			fillLength = fillLength - (8 - (fillLength - 482));
		}
		transform.GetChild(1).GetChild(0).GetComponent<UISprite>().width = fillLength;
		
		//设置提示文字
		if(preTaskIndex + 1 < eventInstance.eventLandMarkPrize.Count){
			transform.GetChild(2).GetComponent<UILabel>().text = "奔跑" + eventInstance.eventLandMarkPrize[preTaskIndex+1].markCount + "米";
		}else{//隐藏提示文字
			transform.GetChild(2).gameObject.SetActive(false);
			transform.GetChild(4).gameObject.SetActive(false);
		}	
		
		//如果需要发放赛事奖励则领取奖励
		if(giveEventMarkPrize){
			// Pays only the first completed unclaimed mark, then stops; earlier claimed marks get
			// their check shown at once.
			for(int i = 0; i < eventInstance.eventLandMarkPrize.Count; i++){
				// Task ids are fetched per mark index, so the i-th task pairs with the i-th bar
				// child used below.
				int TaskId = eventLocalService.GetEventTaskIdByEventId(eventInstance.eventId,i);
				Task lastEventTask = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventTask(TaskId);
				if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(TaskId)){
					if(!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(TaskId)){ //if not get reward
						//当不是最新进度需要规划奖励
						for(int j=0;j<lastEventTask.rewards.Count;j++){
							ServiceFactory.SharedFactory.GetRewardService().CollectReward(
								lastEventTask.rewards[j].rewardType, lastEventTask.rewards[j].rewardCount);
						}
						// The reward flag is set right after collecting and before the coroutine,
						// so a later refresh sees this mark as claimed and only lights its tick.
						ServiceFactory.SharedFactory.GetTaskService().SetTaskIsGetReward(TaskId,
							true);
						// The tick for this mark appears only at the end of the coroutine's
						// effect, and the break limits payment to one prize per call.
						StartCoroutine(YieldShowCompleteMark(ScaleBar.transform.GetChild(i).gameObject,lastEventTask,
							eventInstance.eventId));
						break;
					}else{//overwrite icon by autio
						ScaleBar.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
					}
				}
			}
		}
		
	}
}
