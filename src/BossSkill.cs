/*
 * Plays a boss skill effect when the player runs into this pooled object during boss mode. The
 * object jumps to the boss model's position, shows its first child, and tweens back to its own
 * spot in 0.5 seconds. Reset hides that child again so the object can be reused.
 */
using UnityEngine;
using Holoville.HOTween;

//Boss的技能，动画提前创建
public class BossSkill : PoolObjectBehavior
{

	private Vector3 myPosition;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name != "PlayerNoumenon") {
			return;
		}
		
		//Boss的判定
		if (!Player.sharedPlayer ().GetIsBossMod ()) {
			return;
		}
		//动画操作
		myPosition = this.transform.position;
		this.transform.position = Player.sharedPlayer ().transform.parent.FindChild ("Boss").transform.GetChild (0).position;
		this.transform.GetChild (0).gameObject.SetActive (true);
		
		HOTween.To (this.transform, 0.5f, new TweenParms ()
		            .Prop ("position", myPosition)
		            );
		
	}

	public override void Reset (Transform bornTransform, Transform localTransform)
	{
		this.transform.GetChild (0).gameObject.SetActive (false);
	}
	
}
