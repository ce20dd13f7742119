/*
 * Runs a roadside relay pickup that shows a pooled avatar of the player's next team member and
 * hands control to that member when the player touches it. Reset rebuilds the display each time
 * the object is reused: it swaps in a fresh avatar, strips its gameplay behaviour and hides
 * everything when slot 1 is locked or in challenge mode. The trigger checks the same slot-1
 * unlock, then restarts the relay effects, switches members and updates KPI, score label, audio
 * and the light-beam display. Awake must run before Reset, because Reset relies on the cached
 * child objects.
 */
using UnityEngine;
using System.Collections;

public class MemberSwitcher : PoolObjectBehavior {


	private GameObject container;
	private GameObject avatar;
	private GameObject guangshuContainer;
	private GameObject avatarContainer;

	/// <summary>
	/// The prefab needs this hierarchy: child 0 is the container, its child 0 is the light beam and
	/// its child 1 holds the avatar.
	/// </summary>
	void Awake(){
		container = transform.GetChild(0).gameObject;
		guangshuContainer = transform.GetChild(0).GetChild(0).gameObject;
		avatarContainer = container.transform.GetChild(1).gameObject;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	public override void Reset (Transform bornTransform, Transform localTransform){
		string model = Player.sharedPlayer().GetComponent<SelectCharacter>().GetNextMemberModel();
		
		// The childCount check decides whether an older avatar is still attached, so a reused
		// pickup never holds two models.
		if(avatarContainer.transform.childCount > 0){
			ObjectPool.DefaultObjectPool.returnObjectToPool(avatar);
		}
		avatar = ObjectPool.DefaultObjectPool.GetObjectFromPool(model, null, null);
		avatar.transform.parent = avatarContainer.transform;
		avatar.transform.localPosition = Vector3.zero;
		avatar.transform.localRotation = Quaternion.identity;
		avatar.transform.localScale = Vector3.one;
		// The avatar is a full pooled player model, so its shadow, lane-switch blink, lane-switch
		// animation and child 2 are turned off to leave a static display.
		avatar.transform.GetChild(0).GetComponent<ShadowController>().enabled = false;
	
		{
			SwitchLaneParticleTurner turner = avatar.transform.GetChild(1).GetChild(0).GetComponent<SwitchLaneParticleTurner>();
			turner.EndBlink();
			turner.enabled = false;
			avatar.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SwitchLaneAnimation>().enabled = false;
		}
		avatar.transform.GetChild(2).gameObject.SetActive(false);
	
		guangshuContainer.SetActive(true);
		
		bool isUnlocked = ServiceFactory.SharedFactory.GetLineUpService().GetSlotStatusIsUnLock(1);
		// In either case the whole container is hidden, but the trigger below still depends only
		// on the unlock check.
		if(!isUnlocked || ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE){
			container.SetActive(false);
		} else {
			container.SetActive(true);
		}
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "PlayerNoumenon"){
			
			// With slot 1 locked there is no next member, so nothing happens.
			if(!ServiceFactory.SharedFactory.GetLineUpService().GetSlotStatusIsUnLock(1)){
				return;
			}
			
			ObjectPool.DefaultObjectPool.returnObjectToPool(avatar);
			
	        GameObject os = GameObject.Find("paishoujieli_container");
			// Deactivating and then reactivating the first child restarts its effects from the
			// beginning, even if they were still playing.
			os.transform.GetChild(0).gameObject.SetActive(false);
        	os.transform.GetChild(0).gameObject.SetActive(true);
	        GameObject bomb = GameObject.Find("paishoubomb_controller");
			bomb.transform.GetChild(0).gameObject.SetActive(false);
	        bomb.transform.GetChild(0).gameObject.SetActive(true);
	
	        GameObject.Find("beishu_ui").GetComponent<Animation>().Play();
	
	        {
	            Player.sharedPlayer().GetComponent<SelectCharacter>().SwitchToNextMember();
	
	            if (bomb == null)
	            {
					bomb = GameObject.Find("paishoubomb_controller");
	            }
	
           		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_JIELI, 1);

           		if (Player.sharedPlayer().SkillScoreMultiplier != 0)
           		{
               		// The label shows the multiplier plus 0.5 with one decimal; for example, a
               		// multiplier of 1.5 displays as "x2.0".
               		bomb.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.transform.GetComponent<UILabel>().text = "x" + (Player.sharedPlayer().SkillScoreMultiplier + 0.5f).ToString("f1");
           		}
	
	            Player.sharedPlayer().OnJieLi();
	            
	            Player.sharedPlayer().jieliAudio.Play();
	
	            // The light beam is hidden only after a zero-second wait, so it does not happen
	            // inside this trigger callback.
	            StartCoroutine(fadeOut());
	            
	        }
		}
	}
	
	private IEnumerator fadeOut(){
		yield return new WaitForSeconds(0); // 0s
		guangshuContainer.SetActive(false);
	}
}
