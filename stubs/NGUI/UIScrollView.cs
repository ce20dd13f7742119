// Stand-in for NGUI's UIScrollView: scrolls by moving its panel against the panel's clip offset.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public bool disableDragIfFits;
	Vector3 mStartPos;

	void Awake () { mStartPos = transform.localPosition; }

	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// Scrolls back to where the view was when it woke.
	public void ResetPosition () { MoveRelative(mStartPos - transform.localPosition); }
}
