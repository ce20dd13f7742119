/*
 * Player posts the left or right switch notification when a swipe starts a lane move; Start
 * subscribes to both, and each handler plays its roll clip.
 */
using UnityEngine;

/// <summary>
/// Plays the character's roll when the player changes lane.
/// </summary>
public class SwitchLaneAnimation : MonoBehaviour {

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
	}

	void onSwitchLeft () {
		Play("switchLeft");
	}

	void onSwitchRight () {
		Play("switchRight");
	}

	void Play (string clip) {
		Animation anim = GetComponent<Animation>();
		// Does nothing while this component is disabled or the object has no Animation, so a
		// missing clip host never throws.
		if (enabled && anim != null) {
			anim.Play(clip);
		}
	}
}
