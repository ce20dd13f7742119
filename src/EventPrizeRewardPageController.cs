/*
 * Shows a reward pop-up (child 0) when UI_GET_REWARD_PANEL_SHOW arrives. The data selects one of
 * two paths: a final-rank prize filling two slots, or a task reward filling one. RefreshPrize
 * fills a slot with its count label and either a sprite or an object from RewardService, chosen by
 * the first letter of the type. eventId and IsRankPrize are static and are set on show and read on
 * hide. For task rewards, hiding posts a milestone refresh for that event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventPrizeRewardPageController : MonoBehaviour
{

		private GameObject eventPrizePanelController;

		static int eventId;
		static bool IsRankPrize;
		/// <summary>
		/// Original slot sprite size, recorded on a slot's first refresh, so later "t" rewards can
		/// restore it after the fixed 83 or 70 sizes.
		/// </summary>
		private Dictionary<GameObject, Vector2> defaultPrizeSizes = new Dictionary<GameObject, Vector2> ();

		// Use this for initialization
		void Awake ()
		{
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW);
			
				eventPrizePanelController = transform.GetChild (0).gameObject;
				// The particle effect is created only once; its name is set so this FindChild
				// check finds it afterwards.
				if (transform.GetChild (0).FindChild ("jianglitanchuang") == null) {
						GameObject jianglitanchuang = (GameObject)Instantiate (Resources.Load ("particles/jianglitanchuang"));
						jianglitanchuang.name = "jianglitanchuang";
						jianglitanchuang.transform.parent = transform.GetChild (0).transform;
						jianglitanchuang.transform.localScale = Vector3.one;
						jianglitanchuang.transform.localPosition = new Vector3 (0f, 150.6632f, 12.49335f); 
				
				}

		}

		void Start ()
		{
			
		}

		// Update is called once per frame
		void Update ()
		{

		}

		public void GetRewardPanelShow (Notification notif)
		{
				// Child 2 is the second prize slot; it stays hidden for task rewards and is
				// reshown only on the rank-prize path.
				eventPrizePanelController.transform.GetChild (2).gameObject.SetActive (false);
				eventPrizePanelController.SetActive (true);
				UIAudioController.sharedUIAudio ().prizePanelAudio.Play ();
				// The data must hold a bool under this key; each branch then casts its own
				// required entries.
				IsRankPrize = (bool)notif.data [EventLocalService.IS_RANK_PRIZE_KEY];
				if (IsRankPrize) {//处理最终排名的奖励
						EventFinalRankPrize currentRankPrize = (EventFinalRankPrize)notif.data [EventLocalService.PRE_GIVE_RANK_PRIZE_KEY];
						eventPrizePanelController.transform.GetChild (2).gameObject.SetActive (true);
						RefreshRankPrize (currentRankPrize);
				} else {
						eventId = (int)notif.data [EventPageActiveController.EVENT_ID_KEY];
						Task rewardTask = (Task)notif.data [TaskService.GET_REWARD_TASK_KEY];
						RefreshCommonTaskReward (rewardTask);
				}

	
		}

		void RefreshPrize (GameObject prize, string prizeType, int prizeCount)
		{
				prize.transform.GetChild (0).GetComponent<UILabel> ().text = "X" + prizeCount.ToString ();
				// Walks backwards from the last child down to index 1, removing reward objects
				// added earlier and keeping child 0, the count label.
				for (int i = prize.transform.childCount - 1; i >= 1; i--) {
						Destroy (prize.transform.GetChild (i).gameObject);
				}
				UISprite prizeSprite = prize.GetComponent<UISprite> ();
				if (!defaultPrizeSizes.ContainsKey (prize)) {
						defaultPrizeSizes [prize] = new Vector2 (prizeSprite.width, prizeSprite.height);
				}
				// The first character picks the branch ("t", "c", "b" or "p"); an empty type
				// string makes Substring throw.
				string rewardMemo = prizeType.Substring (0, 1);
				if (rewardMemo.Equals ("t")) {// exchange card
						prizeSprite.enabled = true;
						prize.transform.GetChild (0).gameObject.SetActive (true);
						// Restores the recorded size before any type-specific override, so a slot
						// resized for one reward doesn't keep that size for the next.
						Vector2 defaultSize = defaultPrizeSizes [prize];
						prizeSprite.width = (int)defaultSize.x;
						prizeSprite.height = (int)defaultSize.y;
						string[] rewardSprite = RewardService.GetRewardSprite (prizeType, false);
						prize.GetComponent<UISprite> ().spriteName = rewardSprite [1];
						// For these four codes the label shows rewardSprite[0] in place of the "X"
						// count, and the sprite becomes 83x83, or 70x83 for t013 and t014.
						if (prizeType.Equals ("t011")
								|| prizeType.Equals ("t012")
								|| prizeType.Equals ("t013")
								|| prizeType.Equals ("t014")) {
								prize.transform.GetChild (0).GetComponent<UILabel> ().text = rewardSprite [0];
								prize.GetComponent<UISprite> ().width = 83;
								prize.GetComponent<UISprite> ().height = 83;
								if (prizeType.Equals ("t013") || prizeType.Equals ("t014")) {
										prize.GetComponent<UISprite> ().width = 70;
								}

						}
				} else {
						// Non-"t" rewards hide the slot's own sprite and label; the object from
						// RewardService is parented, scaled and offset per prefix.
						prize.GetComponent<UISprite> ().enabled = false;
						prize.transform.GetChild (0).gameObject.SetActive (false);
						GameObject rewardObject = RewardService.GetRewardGameObject (prizeType);

						if (rewardMemo.Equals ("c")) {// fish
								rewardObject.transform.parent = prize.transform;
								rewardObject.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
								rewardObject.transform.localPosition = new Vector3 (0, -4.5f, 0);
								rewardObject.transform.GetChild (0).GetComponent<UILabel> ().fontSize = 25;
								rewardObject.transform.GetChild (0).transform.localPosition = new Vector3 (
										rewardObject.transform.GetChild (0).transform.localPosition.x, 
										rewardObject.transform.GetChild (0).transform.localPosition.y, 
										rewardObject.transform.GetChild (0).transform.localPosition.z);
					
						} else if (rewardMemo.Equals ("b")) {// bonus
								rewardObject.transform.parent = prize.transform;
								rewardObject.transform.localScale = new Vector3 (1f, 1f, 1f);
								rewardObject.transform.localPosition = new Vector3 (12, -14f, 0);
								rewardObject.transform.GetChild (7).GetComponent<UILabel> ().fontSize = 18;
								// Shifts that object's child-7 label up by 11 units from where it
								// was.
								rewardObject.transform.GetChild (7).transform.localPosition = new Vector3 (
										rewardObject.transform.GetChild (7).transform.localPosition.x, 
										rewardObject.transform.GetChild (7).transform.localPosition.y + 11f,
										rewardObject.transform.GetChild (7).transform.localPosition.z);

						} else if (rewardMemo.Equals ("p")) {// props
								rewardObject.transform.parent = prize.transform;
								rewardObject.transform.localScale = new Vector3 (1f, 1f, 1f);
								rewardObject.transform.localPosition = new Vector3 (13.5f, -17f, 0);
								rewardObject.transform.GetChild (5).GetComponent<UILabel> ().fontSize = 25;
								// Shifts that object's child-5 label down by 8 units.
								rewardObject.transform.GetChild (5).transform.localPosition = new Vector3 (
										rewardObject.transform.GetChild (5).transform.localPosition.x,
										rewardObject.transform.GetChild (5).transform.localPosition.y - 8f, 
										rewardObject.transform.GetChild (5).transform.localPosition.z);
						}

			
				}
		}

		/// <summary>
		/// 刷新排名奖励UI
		/// </summary>
		void RefreshRankPrize (EventFinalRankPrize currentRankPrize)
		{
				// Needs at least two entries in rankPrize; they fill slots 1 and 2 side by side at
				// x -97 and 93.
				string rewardType1 = currentRankPrize.rankPrize [0].type;
				string rewardType2 = currentRankPrize.rankPrize [1].type;

				GameObject prize1 = eventPrizePanelController.transform.GetChild (1).gameObject;
				GameObject prize2 = eventPrizePanelController.transform.GetChild (2).gameObject;


				prize1.transform.localPosition = new Vector3 (-97, 189, 0f);
				prize2.transform.localPosition = new Vector3 (93f, 189f, 0f);
				RefreshPrize (prize1, rewardType1, currentRankPrize.rankPrize [0].count);

				RefreshPrize (prize2, rewardType2, currentRankPrize.rankPrize [1].count);

		}

		/// <summary>
		/// 刷新普通任务类奖励
		/// </summary>
		/// <param name="rewardTask">Reward task.</param>
		void RefreshCommonTaskReward (Task rewardTask)
		{
				string rewardType = rewardTask.rewards [0].rewardType;
				GameObject prize = eventPrizePanelController.transform.GetChild (1).gameObject;
				// A single task reward is centred at x 0 in slot 1.
				prize.transform.localPosition = new Vector3 (0f, 189f, 0f);

				RefreshPrize (prize, rewardType, rewardTask.rewards [0].rewardCount);
		}
	
		public void GetRewardPanelHide ()
		{
				eventPrizePanelController.SetActive (false);

				if (!IsRankPrize) {// 不是排名奖励即是完成的任务奖励
						Hashtable parameter = new Hashtable ();
						// eventId is the one stored by the most recent task-reward show.
						parameter.Add (EventPageActiveController.EVENT_ID_KEY, eventId);
						NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_EVENT_DETAIL_REFRESH_MILESTONE_MARK, parameter);
				}

		}
}
