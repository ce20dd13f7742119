using UnityEngine;

/// <summary>
/// Keeps the character's shadow on the road while the character swims up or dives.
/// </summary>
public class ShadowController : MonoBehaviour {

	void LateUpdate () {
		Player player = Player.sharedPlayer();
		if (player == null || transform.parent == null) {
			return;
		}
		float rise = player.transform.localPosition.y - player.getHeightAboveWaypoint();
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, -rise / transform.parent.lossyScale.y, p.z);
	}
}
