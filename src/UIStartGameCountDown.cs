/*
 * Plays the opening sequence after game init completes. It hides the loading cover, takes away
 * player control and camera follow, plays the player and camera start animations, hides any used
 * tail and turns on the first two player audio sources. After 3.5 seconds it turns on a dust
 * object and calls SetSpeed, which gives back control, speed, the tail and the playing UI.
 * PlayStartAnimation tweens the name property to its own value, so only the completions matter:
 * PlayAnimation after 0.7 seconds and SetSpeed after 2.3 seconds.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class UIStartGameCountDown : MonoBehaviour {

	/// <summary>
	/// Found by name in Start, and used later by GameInitComplete and SetSpeed.
	/// </summary>
	GameObject cover;
	GameObject playingUIPanel;

	// Use this for initialization
	void Start () {
		cover = GameObject.Find ("LoadingCover");

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);

		playingUIPanel = GameObject.Find("PlayingUIPanel");
	}

	public void Update(){

	}

	private void GameInitComplete()
	{
		//hide cover
		cover.SetActive(false);

		//inti开始倒计时
		ShowGameStart();
	}
	
	//inti开始倒计时
	public void ShowGameStart(){
		if(Player.sharedPlayer ().roadFollower.pathScript == null) {
			Debug.LogError("game started but road-vvv trigger is not triggered!");
			// Attaches the road follower by hand by passing road-vvv's RoadTrigger collider to
			// OnTriggerEnter.
			Player.sharedPlayer().roadFollower.OnTriggerEnter(GameObject.Find("road-vvv").transform.FindChild("RoadTrigger").gameObject.GetComponent<Collider>());
		}

		//disable head look at first
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = false;
		// Control stays off until SetSpeed, and stays off there too on lv_tutorial_1.
		Player.sharedPlayer ().isControl = false;

		//启动游戏动作
		Player.sharedPlayer().transform.GetChild(3).GetComponent<Animation>().Play("playerStartGame");

		//尾巴扑倒隐藏
		if (ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
		{
			// SetSpeed reactivates the tail container under the same tail check.
			Player.sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(false);
		}

		//开启camera动作
		Camera.main.transform.parent.gameObject.GetComponent<Animation>().Play("startCamera");

		//显示开启语音
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_HAPPY);

		//delay start read
		StartCoroutine(PlayStartAnimationWithDelay());

		//开启player audio
		AudioSource[] playerAudios = Player.sharedPlayer().gameObject.GetComponents<AudioSource>();
		// This needs at least two AudioSource components on the player, or the indexing throws.
		playerAudios[0].enabled = true;
		playerAudios[1].enabled = true;
	}
	
	//开始倒计时结束，显示ready go
	public void PlayAnimation(){
		// Switching child 0 off and on again re-runs its enable handlers even if it was already
		// active.
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).gameObject.SetActive(true);
		
		// The whole countdown object is destroyed 15 seconds later.
		Destroy(this.gameObject, 15);
	}

	private IEnumerator PlayStartAnimationWithDelay(){
		// WaitForSeconds uses scaled time, so a pause in this window makes the delay longer.
		yield return new WaitForSeconds (3.5f);

		//开启尘土
		Player.sharedPlayer ().transform.GetChild (3).GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (true);

		SetSpeed ();
	}

	public void PlayStartAnimation(){
		HOTween.To(this, 0.7f, new TweenParms()
		           .Prop("name", name)
		           .Ease(EaseType.Linear)
		           .OnComplete(PlayAnimation));
				
		HOTween.To(this, 2.3f, new TweenParms()
		           .Prop("name", name)
		           .Ease(EaseType.Linear)
		           .OnComplete(SetSpeed));
	}

	public void SetSpeed(){
		//camera and head look at back to normal
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = true;

		//引导关不能跑步，控制还原
		if(!Player.sharedPlayer().levelManager.GetCurrentLevel().Equals("lv_tutorial_1")){
			Player.sharedPlayer ().isControl = true;
		}

		// The speed comes back from speedBackup.
		Player.sharedPlayer ().roadFollower.speed = Player.sharedPlayer ().roadFollower.speedBackup;
		Player.sharedPlayer ().roadFollower.setCurrentProportion(0.5f);

		//尾巴扑倒还原
		if (ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
		{
			Player.sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(true);
		}

		//show ui
		playingUIPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
	}
}
