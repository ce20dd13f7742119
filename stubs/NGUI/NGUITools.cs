// Stand-in for NGUI's NGUITools: the helpers that are called.
using UnityEngine;

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	// The first T on the object or up its parent chain.
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
