using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Road pieces that topple one after another when their SideMover moves. The pieces are the
/// children of child 1; Reset stands them up again for the pool.
/// </summary>
public class DominoRoad : MonoBehaviour {

	public float interval = 0.1f;
	public float fallTime = 0.3f;

	private Quaternion[] rotations;

	void Awake () {
		Transform pieces = transform.GetChild(1);
		rotations = new Quaternion[pieces.childCount];
		for (int i = 0; i < pieces.childCount; i++) {
			rotations[i] = pieces.GetChild(i).localRotation;
		}
	}

	public void Reset () {
		StopAllCoroutines();
		Transform pieces = transform.GetChild(1);
		for (int i = 0; i < rotations.Length && i < pieces.childCount; i++) {
			pieces.GetChild(i).localRotation = rotations[i];
		}
	}

	public void ShowDomino () {
		StartCoroutine(Topple());
	}

	IEnumerator Topple () {
		Transform pieces = transform.GetChild(1);
		for (int i = 0; i < pieces.childCount; i++) {
			HOTween.To(pieces.GetChild(i), fallTime, new TweenParms().Prop("localRotation", rotations[i] * Quaternion.Euler(90, 0, 0)));
			yield return new WaitForSeconds(interval);
		}
	}
}
