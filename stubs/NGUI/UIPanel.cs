// Stand-in for NGUI's UIPanel: the clip region (centre and size) and its offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public delegate void OnClippingMoved (UIPanel panel);

	[System.NonSerialized] public OnClippingMoved onClipMove;
	public Vector4 clipRange;
	Vector2 mClipOffset;

	// Moving the clip region tells onClipMove, as NGUI does.
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	// Corners of the clip region in world space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			float x0 = mClipOffset.x + clipRange.x - clipRange.z * 0.5f, x1 = x0 + clipRange.z;
			float y0 = mClipOffset.y + clipRange.y - clipRange.w * 0.5f, y1 = y0 + clipRange.w;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}
}
