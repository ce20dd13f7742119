/*
 * Runs one boss encounter. BossStarter adds this component and calls CreatBoss, which builds the
 * boss model, a health bar under PlayingUI, a random-move loop and a camera intro. Start registers
 * for the attack and ground-level notifications. Each hit tweens the bar narrower; once the bar is
 * at its minimum width, BossDie ends boss mode, plays the exit, and destroys the boss, the bar and
 * this component.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BossController : MonoBehaviour
{
	private Vector3 BOSS_Position = new Vector3 (0, 8.4f, 50);
	private Vector3 BOSS_Rotation = new Vector3 (4.05f, 0, 0);
	private Vector3 BOSS_Scale = new Vector3 (4, 4, 4);
	private bool isCutBlood;


	private GameObject bloodUI;
	private GameObject bossMod;
	private GameObject playingUI;
	private int BOSS_MaxBlood = 8;
	private int BLOOD_WIDTH = 538;
	private int bossMoveTimeSpace = 8;
	private UISprite bloodSprite;
	private GameObject bossObj;

	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_ATTACK_BOSS);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_BOSS_CHANGE_GROUND_LEVEL);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void CreatBoss ()
	{
		bossObj = Instantiate (Resources.Load ("PrimitiveObjects/InGameCharacters/BossContioner")) as GameObject;
		bossObj.transform.parent = Player.sharedPlayer ().transform.parent;
		// BossAttacker and BossSkill look up the name "Boss" under the player's parent and aim at
		// its first child, which is where the model is placed below.
		bossObj.name = "Boss";
		bossObj.transform.localPosition = BOSS_Position;
		bossObj.transform.localEulerAngles = BOSS_Rotation;
		bossObj.transform.localScale = BOSS_Scale;

		bossMod = (GameObject)Instantiate (Resources.Load ("PrimitiveObjects/InGameCharacters/character" + 9));
		bossMod.transform.GetChild (0).gameObject.SetActive (false);
		bossMod.transform.GetChild (2).gameObject.SetActive (false);
		bossMod.transform.parent = bossObj.transform.GetChild (0);
		bossMod.transform.localPosition = Vector3.zero;
		bossMod.transform.localEulerAngles = new Vector3 (0, -180, 0);
		bossMod.transform.localScale = Vector3.one;

		
		playingUI = GameObject.Find ("PlayingUI");
		bloodUI = (GameObject)Instantiate (Resources.Load ("UI/BossUI"));
		bloodUI.transform.parent = playingUI.transform;
		bloodUI.transform.localPosition = Vector3.zero;
		bloodUI.transform.localScale = Vector3.one;

		StartCoroutine (PlayBossAnimation ());
		StartCoroutine (BossIn ());
	}

	public void ChangeBossGroundLevel ()
	{
		//动画
		HOTween.To (bossObj.transform, 0.5f, new TweenParms ()
		           .Prop ("localPosition", new Vector3 (bossObj.transform.localPosition.x,
		         BOSS_Position.y + Player.sharedPlayer ().currentGroundLevel,
		         bossObj.transform.localPosition.z))
		           );

	}

	public void AttackBoss ()
	{

		if (!Player.sharedPlayer ().GetIsBossMod ()) {
			return;
		}

		bloodSprite = bloodUI.transform.GetChild (0).GetChild (0).
			GetComponent<UISprite> ();

		// Each hit removes (int)(538 / 8) = 67 pixels over 0.5 seconds, so eight hits take a full
		// bar down to 2. BossDie runs after every tween and checks the width itself.
		HOTween.To (bloodSprite, 0.5f, new TweenParms ()
		            .Prop ("width", bloodSprite.width - (int)(BLOOD_WIDTH * 1f / BOSS_MaxBlood))
		            .OnComplete (BossDie)
		            );

	}

	IEnumerator PlayBossAnimation ()
	{
		// While paused, the loop retries every 2 seconds. Otherwise it waits 8 seconds and plays a
		// random clip from BossMove1 to BossMoveN, where N is the clip count, because Random.Range
		// excludes its int upper bound. Each pass starts the next one.
		if (Player.sharedPlayer ().isPause) {
			yield return new WaitForSeconds (2);
		} else {
			yield return new WaitForSeconds (bossMoveTimeSpace);
			int index = Random.Range (1, bossObj.transform.GetChild (0)
			                                .GetComponent<Animation> ().GetClipCount () + 1);
			bossObj.transform.GetChild (0)
				.GetComponent<Animation> ().Play ("BossMove" + index);
		}
		StartCoroutine (PlayBossAnimation ());
	}

	//boss死亡
	public void BossDie ()
	{
		// A hit that leaves the bar above its minimum does nothing here. The boss dies once the
		// bar is at its minimum or boss mode is already off.
		if (bloodSprite.width > bloodSprite.minWidth && Player.sharedPlayer ().GetIsBossMod ()) {
			return;
		}
		StopCoroutine (PlayBossAnimation ());
		Player.sharedPlayer ().SetIsBossMod (false);
		StartCoroutine (BossOut ());
	}

	IEnumerator BossIn ()
	{
		yield return null;
		// Camera follow is switched off for the scripted camera animation and restored after the
		// 0.5 + 2.2 second sequence.
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = false;
		Camera.main.GetComponent<Animation> ().Play ("BossInCamera");
		yield return new WaitForSeconds (0.5f);
		bossObj.transform.GetChild (0).GetComponent<Animation> ().Play ("BossIn");
		yield return new WaitForSeconds (2.2f);
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = true;
	}

	IEnumerator BossOut ()
	{
		yield return null;
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = false;
		Camera.main.GetComponent<Animation> ().Play ("BossInCamera");
		yield return new WaitForSeconds (0.5f);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_EXPRESSION_DIE);
		yield return new WaitForSeconds (2.2f);
		Player.sharedPlayer ().roadFollower.followCamera.shouldFollowCamera = true;

		Destroy (bossObj);
		Destroy (bloodUI);
		Destroy (this);

	}
	
}
