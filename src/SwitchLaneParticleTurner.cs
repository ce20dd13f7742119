using UnityEngine;

/// <summary>
/// Sits on the character's trail: leans it toward a lane change, and makes the character blink
/// while the player is invincible.
/// </summary>
public class SwitchLaneParticleTurner : MonoBehaviour {

	public float turnAngle = 30f;
	public float blinkInterval = 0.1f;

	private bool blinking;
	private float blinkTime;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
	}

	void onSwitchLeft () {
		if (enabled) transform.localRotation = Quaternion.Euler(0, -turnAngle, 0);
	}

	void onSwitchRight () {
		if (enabled) transform.localRotation = Quaternion.Euler(0, turnAngle, 0);
	}

	public void StartBlink () {
		blinking = true;
		blinkTime = 0;
	}

	public void EndBlink () {
		blinking = false;
		SetVisible(true);
	}

	void SetVisible (bool visible) {
		// The character's model is the turner's grandparent (child 1 / child 0 of the model).
		Transform model = transform.parent != null && transform.parent.parent != null ? transform.parent.parent : transform;
		foreach (Renderer r in model.GetComponentsInChildren<Renderer>()) {
			r.enabled = visible;
		}
	}

	void Update () {
		// Eases the trail back straight after a lane change.
		transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.identity, Mathf.Clamp01(Player.dt * 8f));
		if (blinking) {
			blinkTime += Player.dt;
			SetVisible(((int)(blinkTime / blinkInterval)) % 2 == 1);
			if (!Player.sharedPlayer().isInvincible()) {
				EndBlink();
			}
		}
	}
}
