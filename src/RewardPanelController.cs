/*
 * Shows a panel listing the rewards of a task carried in a notification, and hides it again. Start
 * caches the first child as the panel, so it must run before GetRewardPanelShow or
 * GetRewardPanelHide, which use it. Showing the panel activates it and then rebuilds one card per
 * reward under the panel's first child.
 */
using UnityEngine;

public class RewardPanelController : MonoBehaviour {
	
	private ITaskService taskService;
	private GameObject rewardPanelController;
	private Vector3 reawrdInitialPosition = new Vector3(0, -50, 0);
	private float intravelX = 77.9054f;
	// Use this for initialization
	void Start () {
		rewardPanelController = this.transform.GetChild(0).gameObject;
		taskService = ServiceFactory.SharedFactory.GetTaskService();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GetRewardPanelHide(){
		rewardPanelController.SetActive(false);
	}
	
	public void GetRewardPanelShow(Notification notif){
		// The data entry must be a Task, or the cast throws.
		Task rewardTask = (Task)notif.data[TaskService.GET_REWARD_TASK_KEY];
		rewardPanelController.SetActive(true);
		RefreshCommonTaskReward(rewardTask);
	}
	
	void RefreshCommonTaskReward(Task rewardTask){
		GameObject gobj = this.transform.GetChild(0).GetChild(0).gameObject;
		//清空一下原来的奖励item
		if(gobj.transform.childCount > 0){
			// Destroy is deferred until the end of the frame, so indices stay valid while looping,
			// and DetachChildren then drops the old cards from the parent at once.
			for(int i = 0;i < gobj.transform.childCount;i++){
				Destroy(gobj.transform.GetChild(i).gameObject);
			}
			gobj.transform.DetachChildren();
		}
		if(rewardTask.rewards.Count != 0){
			for(int i = 0;i < rewardTask.rewards.Count;i++){
				GameObject rewardTaskCard = (GameObject)Object.Instantiate(Resources.Load("UI/UIPrefab/RewardCard"));
				rewardTaskCard.transform.parent = gobj.transform;
				// With x starting at 0, card 0 sits at 0, card 1 at -77.9054 and card 2 at
				// 77.9054, all at y -50.
				rewardTaskCard.transform.localPosition = new Vector3(reawrdInitialPosition.x - i % 2 * intravelX + i / 2 * intravelX
				                                                     ,reawrdInitialPosition.y,reawrdInitialPosition.z);
				// Assigning the parent keeps the world scale, so the local scale is reset
				// afterwards.
				rewardTaskCard.transform.localScale = Vector3.one;
				
				// Cards whose type is not one of these three keep the prefab's sprite and labels;
				// d012 reuses the d010 sprite.
				if(rewardTask.rewards[i].rewardType == "d010"){
					rewardTaskCard.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "renwu_jinbi";
					rewardTaskCard.transform.GetChild(1).GetComponent<UILabel>().text = "金币";
					rewardTaskCard.transform.GetChild(2).GetComponent<UILabel>().text = rewardTask.rewards[i].rewardCount.ToString();
				}
				else if (rewardTask.rewards[i].rewardType == "d011"){
					rewardTaskCard.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "goumaichenggong_zuanshi";
					rewardTaskCard.transform.GetChild(1).GetComponent<UILabel>().text = "钻石";
					rewardTaskCard.transform.GetChild(2).GetComponent<UILabel>().text = rewardTask.rewards[i].rewardCount.ToString();
				}
				else if (rewardTask.rewards[i].rewardType == "d012"){
					rewardTaskCard.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "renwu_jinbi";
					rewardTaskCard.transform.GetChild(1).GetComponent<UILabel>().text = "水滴";
					rewardTaskCard.transform.GetChild(2).GetComponent<UILabel>().text = rewardTask.rewards[i].rewardCount.ToString();
				}
			}
		}
		
	}	
	
	
	void ConfirmCollectReward(){
		GetRewardPanelHide();
	}
}
