/*
 * Builds and refreshes a three-slot team panel from the current lineup. Awake caches the first
 * three children as slot buttons and fetches the lineup and card services, and Start then draws
 * the panel once. RefreshTeamPanel rebuilds each slot's 3D model, then its head image with name,
 * level, lock state and star row, then updates skill lists. Select and SelectFromIndex toggle an
 * entry in the lineup and redraw everything. The playerData field is shared scratch space,
 * overwritten for each filled slot.
 */
using UnityEngine;
using LitJson;

public class PlayerSelectUI : MonoBehaviour
{
	
	/// <summary>
	/// Sprite name prefix for the star frame, completed with the color suffix chosen from topStar.
	/// </summary>
	private static string TEAM_KUANG = "team_kuang_";
	private static string TEAM_STAR_SHADOW = "team_star_shadow_";
	/// <summary>
	/// Gap between adjacent star images, in the same local units as starImgW, each star's width.
	/// </summary>
	private float starImgInterval;
	private float starImgW = 18f;


	private ICardService cardService;
	private ILineUpService lineUpService;
	/// <summary>
	/// One root per lineup slot, whose children are used by index: 1 name label, 2 star anchor, 3
	/// lock mark, 4 level, 5 and 6 shown only for filled slots, 7 model holder.
	/// </summary>
	private GameObject[] headButtons;
	private GameObject[] cardstar;
	/// <summary>
	/// Overwritten with the player record of whichever card was handled last.
	/// </summary>
	private JsonData playerData;

	// Use this for initialization
	void Awake ()
	{
		cardstar = new GameObject[5];
		headButtons = new GameObject[3];

		// The panel's first three children must be the slot roots in order, because
		// RefreshPlayerMod also reaches them through transform.GetChild(i).
		headButtons [0] = transform.GetChild (0).gameObject;
		headButtons [1] = transform.GetChild (1).gameObject;
		headButtons [2] = transform.GetChild (2).gameObject;
		lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
		cardService = ServiceFactory.SharedFactory.GetCardService();
		// Subscribes this panel to UI_REFRESH_TEAMPANEL notifications.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TEAMPANEL);

	}

	void Start(){
		// Runs after Awake, so headButtons and both services are already set.
		RefreshTeamPanel();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ADJUST_SCREEN);
	}

	//update view by current lineup
	public void RefreshTeamPanel(){

		// Models are rebuilt before the head images, and RefreshPlayerMod posts INGAME_ON_IDLE
		// once all three are in place.
		RefreshPlayerMod();
		for (int i = 0; i < 3; i++) {
			// Each lineup entry is a card id, or -1 for an empty slot.
			setHeadImage(lineUpService.GetLineUp ()[i], i);
		}
		if (ServiceFactory.SharedFactory.GetUserInfoService().GetScoreMultiplierIsChange()) {//如果分数积分出现变化了则进行通知
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH);
		}

		ServiceFactory.SharedFactory.GetSkillService().SetAllGameSkillList();

	}
	//set player pictures
	public void setHeadImage(int cardId,int slot){
		// Looked up even when cardId is -1, but card is only read in the filled-slot branch.
		Card card = cardService.GetCard (cardId);
		UILabel nameLabel = headButtons [slot].transform.GetChild (1).GetComponent<UILabel> ();//"name"

		//lock
		GameObject lockMark =  headButtons [slot].transform.GetChild (3).gameObject;
		GameObject lockMarkLock =  lockMark.transform.GetChild (0).gameObject;
		UILabel canNotUseTip = lockMark.transform.GetChild (1).GetComponent<UILabel> ();

		//player info
		GameObject level =  headButtons [slot].transform.GetChild (4).gameObject;
		UILabel levelLabel = headButtons [slot].transform.GetChild (4).GetChild (0).GetComponent<UILabel> ();

		//confirm & delete mark
		GameObject selectionMark =  headButtons [slot].transform.GetChild (6).gameObject;

		//remove star
		GameObject StarAnchor = headButtons[slot].transform.GetChild (2).gameObject;
		// Clears the previous star images so that repeated refreshes do not pile up stars.
		if (StarAnchor.transform.childCount != 0) {
			for (int i = 0; i < StarAnchor.transform.childCount; i++) {
				Destroy (StarAnchor.transform.GetChild (i).gameObject);
			}
			StarAnchor.transform.DetachChildren ();
		}

		//initial text

		headButtons [slot].transform.GetChild (4).gameObject.SetActive (true);
		StarAnchor.SetActive (false);
		headButtons [slot].transform.GetChild (5).gameObject.SetActive (!(cardId == -1));
		selectionMark.SetActive (!(cardId == -1));
		// The lock check comes first, so a locked slot shows the lock even if it holds a card.
		bool doesUnlock = ServiceFactory.SharedFactory.GetLineUpService ().GetSlotStatusIsUnLock (slot);
		if (!doesUnlock) {
			lockMark.SetActive (true);
			// Child 1 of the lock icon marks a locked slot and child 0 an empty one; each branch
			// turns on one and hides the other.
			lockMarkLock.transform.GetChild (1).gameObject.SetActive (true);
			lockMarkLock.transform.GetChild (0).gameObject.SetActive (false);
			canNotUseTip.text = "请完成任务解锁";
			nameLabel.text= string.Empty;
			level.gameObject.SetActive (false);
			StarAnchor.SetActive (false);
		} else {
			if (cardId == -1) {
				lockMark.SetActive (true);
				lockMarkLock.transform.GetChild (0).gameObject.SetActive (true);
				lockMarkLock.transform.GetChild (1).gameObject.SetActive (false);
				canNotUseTip.text = "请添加角色";
				nameLabel.text= string.Empty;
				level.gameObject.SetActive (false);
				StarAnchor.SetActive (false);
			} else {
				// Player records are indexed by the card's characterId.
				playerData = PlayerDataProvider.getPlayers () [card.characterId];
				lockMark.SetActive (false);
				nameLabel.text = (string)playerData ["name"];
				level.gameObject.SetActive (true);
				levelLabel.text = "Lv." + card.level;
				StarAnchor.SetActive (true);
				int topStar = ServiceFactory.SharedFactory.GetCardService ().GetCard (cardId).topStar;
				int star = ServiceFactory.SharedFactory.GetCardService ().GetCard (cardId).star;
				// Both counts are capped at 5 before picking a color and laying out stars.
				if (topStar > 5) {
					topStar = 5;
				}
				if (star > 5) {
					star = 5;
				}
				string starColor = null;
				// topStar values 2 to 5 select a color suffix; any other value only logs a
				// message.
				if (topStar == 2) {
					starColor = "baise";
				} else if (topStar == 3) {
					starColor = "lvse";
				} else if (topStar == 4) {
					starColor = "lanse";
				} else if (topStar == 5) {
					starColor = "zise";
				} else
					Debug.Log ("Card quality error");
				StarAnchor.transform.GetComponent<UISprite> ().spriteName = TEAM_KUANG + starColor;
				// Example with topStar 3 and starImgInterval 0: sumWidth is 54, start is -18, and
				// the stars sit at x = -18, 0 and 18, centered on the anchor.
				float sumWidth = topStar * starImgW + (topStar - 1) * starImgInterval;//求出放置星星图片的区域长度
				float start = -sumWidth / 2f + starImgW / 2f;//确定起始的x坐标值
				if (topStar > 0) {//根据气质实例化星星图片并赋值
					for (int i = 0; i < topStar; i++) {
						GameObject starImg = (GameObject)Instantiate (Resources.Load ("UI/Homepage/HomeStar"));
						starImg.name = "" + i;
						starImg.transform.parent = StarAnchor.transform;
						starImg.transform.localScale = Vector3.one;
						starImg.transform.localPosition = new Vector3 (start + i * (starImgW + starImgInterval), 2f, 0);
						starImg.transform.GetComponent<UISprite> ().spriteName = TEAM_STAR_SHADOW + starColor;
					}
				}
				//更新星星的外观
				for (int i = 0; i < star; i++) {
					// Marks the first star children as earned; GetChild(i) needs star to be no
					// larger than topStar so that those children exist.
					StarAnchor.transform.GetChild (i).GetComponent<UISprite> ().spriteName = "team_star";
				}
			}
		}
	}

	//selected actions
	public void Select(){
		// Toggles membership of the entry at Globe.list_currentIndex.
		if (lineUpService.isInLineup (Globe.list_currentIndex)) {
			lineUpService.RemoveFromLineup(Globe.list_currentIndex);
		} else {
			lineUpService.AddToLineup(Globe.list_currentIndex);
		}
		RefreshTeamPanel();
	}

	//calculate card index in current lineup
	public int calculateCardIndex (int cardId)
	{
		// Returns the slot from 0 to 2 holding cardId, or -1. Passing -1 returns the first empty
		// slot.
		for (int i = 0; i < 3; i++) {
			if (lineUpService.GetLineUp () [i] == cardId) {
				return i;
			}
		}
		return -1;
	}

	//selected from index
	public void SelectFromIndex(int SelectIndex){
		if (lineUpService.isInLineup (SelectIndex)) {
			lineUpService.RemoveFromLineup(SelectIndex);
		} else {
			lineUpService.AddToLineup(SelectIndex);
		}
		RefreshTeamPanel ();
	}
	//確保0槽有選手
	public void MustHaveOne(){
		// When slot 0 is empty, adds entry 0; unlike Select it does not redraw the panel.
		if(lineUpService.GetLineUp () [0] == -1){
			lineUpService.AddToLineup (0);
		}
	}

	//refresh player mod
	public void RefreshPlayerMod(){
		for (int i=0;i<3;i++) {
			// Child 7 holds the slot's model, and all of its children are destroyed before a new
			// model is created.
			if(headButtons[i].transform.GetChild(7).childCount > 0)
			{
				for (int j = 0; j < headButtons[i].transform.GetChild(7).childCount; j++) {
					Destroy(headButtons[i].transform.GetChild(7).GetChild(j).gameObject);
				}
				headButtons[i].transform.GetChild(7).DetachChildren();
			}

			if(lineUpService.GetLineUp () [i] != -1){
				Card card = cardService.GetCard (lineUpService.GetLineUp () [i]);
				Debug.Log ("char id for card id "+card.characterId+" "+card.id);
				Debug.Log ("generate model for card character id "+card.characterId+" "+i+" "+lineUpService.GetLineUp () [i]);

				playerData = PlayerDataProvider.getPlayers () [card.characterId];

				//create UI player model
				GameObject model = (GameObject)Instantiate (Resources.Load ("UI/Homepage/" + playerData ["3dmodel"]));

				// transform.GetChild(i) is the same object as headButtons[i].
				model.transform.parent = transform.GetChild (i).transform.GetChild (7);
				model.transform.localPosition = Vector3.zero;
				model.transform.localScale = Vector3.one;

				//create game model(without control scripts and score pipe)
				GameObject character = (GameObject)Instantiate (Resources.Load ("PrimitiveObjects/InGameCharacters/character" + playerData ["id"]));

				// Child 0 of the character is hidden along with the score pipe at child 2.
				character.transform.GetChild (0).gameObject.SetActive (false);
				character.transform.GetChild (2).gameObject.SetActive (false);//UI中不显示得分管

				// Nested under the model's first child with a zeroed local transform, so it takes
				// the model's placement.
				character.transform.parent = model.transform.GetChild (0);
				character.transform.localPosition = Vector3.zero;
				character.transform.localEulerAngles = Vector3.zero;
				character.transform.localScale = Vector3.one;
				// Named after its card id.
				character.name = "" + lineUpService.GetLineUp () [i];

				character.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (1).gameObject.layer = 8;//将Weapon修改为UI层级
			}
		}
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_IDLE);
	}

	//return other two card number
	public int[] ReturnOtherCardNumber(int cardIdx){
		// Example: cardIdx 1 yields {0, 2}. Any index outside 0 to 2 leaves the array as {0, 0}.
		int[] otherResult = new int[2];
		if (cardIdx == 0) {
			otherResult [0] = 1;
			otherResult [1] = 2;
		} else if (cardIdx == 1) {
			otherResult [0] = 0;
			otherResult [1] = 2;
		} else if(cardIdx == 2){
			otherResult [0] = 0;
			otherResult [1] = 1;
		}
		return otherResult;
	}
}
