using UnityEngine;
using System.Collections;

/// <summary>
/// Sorts the objects in its transform by their Z position so that they
/// overlap properly.
/// </summary>
[ExecuteInEditMode]
public class ObstacleSorter : MonoBehaviour, IComparer
{
	public int[] childIndices;

	/// <summary>
	/// Unity creates MonoBehaviours itself, so this constructor must stay parameterless and must
	/// not touch transform or other engine state.
	/// </summary>
	public ObstacleSorter ()
	{
	}

	// Comparison of two child object positions
	public int Compare(object x, object y) {
		// The array holds child indices, so both arguments unbox to int; any other object type
		// throws InvalidCastException.
		int ix = (int)x;
		int iy = (int)y;
		Vector3 vx = transform.GetChild (ix).position;
		Vector3 vy = transform.GetChild (iy).position;
		// Orders by world Z ascending; children at equal Z compare as 0 and may come out in either
		// order.
		return vx.z.CompareTo (vy.z);
	}

	// Use this for initialization
	void Awake () {

	}

	/// <summary>
	/// Rebuilds the index list from scratch each call, so added or removed children are picked up;
	/// with no children it becomes an empty array.
	/// </summary>
	void Sort() {
		childIndices = new int[transform.childCount];
		for (int i = 0; i < childIndices.Length; i++) {
			childIndices [i] = i;
		}
		System.Array.Sort (childIndices, this);
	}

	void LateUpdate() {
		// Sorting runs only in the editor, never during play mode.
		if (!Application.isPlaying) {
			Sort ();
		}
	}
}
