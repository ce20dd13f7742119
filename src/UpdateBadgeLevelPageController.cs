/*
 * Runs a badge level-up popup. Showing it activates the panel, fills the reward text and the
 * current and next badge sprites from the badge service, then a coroutine reveals the animation,
 * sound, effect, message and button in timed steps. Start caches child objects by position and
 * hides the message, button and effect. Hiding stops the upgrade sound.
 */
using UnityEngine;
using System.Collections;

public class UpdateBadgeLevelPageController : MonoBehaviour {
	private IBadgeService badgeService;
	private GameObject updateBadgeLevelPageController;
	private GameObject sureButton;
	private GameObject messageLabel;
	private GameObject badgeAnimation;
	private GameObject badgeEffect;
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_UPDATE_BADGE_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_UPDATE_BADGE_PAGE_HIDE);
		updateBadgeLevelPageController = transform.GetChild(0).gameObject;
		// Children are looked up by index, so reordering the prefab's children changes which
		// object each field holds.
		sureButton = transform.GetChild(0).transform.GetChild(3).gameObject;
		messageLabel = transform.GetChild(0).transform.GetChild(0).gameObject;
		badgeAnimation = transform.GetChild(0).transform.GetChild(2).gameObject;
		// GameObject.Find only returns active objects and gives null otherwise, so this root must
		// be active and named exactly this when Start runs, or this line throws.
		badgeEffect = GameObject.Find("huizhangLevelUpEffect").transform.GetChild(0).gameObject;
		badgeService = ServiceFactory.SharedFactory.GetBadgeService();
		messageLabel.SetActive(false);
		sureButton.SetActive(false);
		badgeEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateBadgeLevelPageShow()
	{
		updateBadgeLevelPageController.SetActive(true);
		RefreshPage();
		StartCoroutine(ShowbadgeInfo());
	}
	
	public void UpdateBadgeLevelPageHide()
	{
		// Stops the upgrade sound in case the page is closed while it is still playing.
		UIAudioController.sharedUIAudio().badgeUpgradeAudio.Stop();
		updateBadgeLevelPageController.SetActive(false);
	}
	
	private void RefreshPage()
	{
		int badgeLevel = badgeService.GetBadgeLevel();
		string reward_dex = badgeService.GetRewardDescription(badgeLevel);
		updateBadgeLevelPageController.transform.GetChild(0).transform.GetChild(0).GetComponent<UILabel>().text = reward_dex;
		// For levels up to 4, level 3 shows huizhang_3 and then huizhang_4; any higher level falls
		// back to huizhang_1 and huizhang_2.
		if(badgeLevel <= 4){
			updateBadgeLevelPageController.transform.GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_" + badgeLevel.ToString();
			updateBadgeLevelPageController.transform.GetChild(2).GetComponent<UISprite>().spriteName = "huizhang_" + (badgeLevel+1).ToString();
		}else{
			updateBadgeLevelPageController.transform.GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_1";
			updateBadgeLevelPageController.transform.GetChild(2).GetComponent<UISprite>().spriteName = "huizhang_2";
		}
	}
	
	private void UpdateBadgeLevel()
	{
		// Claims the reward before advancing the badge, then shows the badge panel and closes this
		// page.
		badgeService.GetBadgeChallangeReward();
		badgeService.UpdateToNextBadge();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
		UpdateBadgeLevelPageHide();
	}
	
	IEnumerator ShowbadgeInfo()
	{
		// Timeline after showing: animation at 1.0 s, sound and effect at 1.1 s, message at 1.6 s,
		// button at 1.7 s, and the effect hidden again at 2.7 s.
		yield return new WaitForSeconds(1.0f);
		badgeAnimation.SetActive(true);
		yield return new WaitForSeconds(0.1f);	
		UIAudioController.sharedUIAudio().badgeUpgradeAudio.Play();
		badgeEffect.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		messageLabel.SetActive(true);
		yield return new WaitForSeconds(0.1f);	
		sureButton.SetActive(true);
		yield return new WaitForSeconds(1.0f);	
		badgeEffect.SetActive(false);
	}
}
