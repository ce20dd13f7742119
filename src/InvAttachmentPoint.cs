using UnityEngine;

/// <summary>
/// Helper script that lets you gain access to the specified equipment slot through the Unity editor.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this UI child.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab again returns the current child without rebuilding it, and null removes
		// the child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform thisTrans = transform;
				mChild = Instantiate(mPrefab, thisTrans.position, thisTrans.rotation) as GameObject;
				Transform t = mChild.transform;
				// Local values are reset after parenting, so the copy sits exactly on this point
				// at unit scale.
				t.parent = thisTrans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
