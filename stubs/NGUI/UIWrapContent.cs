// Stand-in for NGUI's UIWrapContent: keeps a few rows under a scroll view and moves those that
// leave the clip region to its other side, renumbering them through onInitializeItem.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem (GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	[System.NonSerialized] public OnInitializeItem onInitializeItem;

	// Run-time state, which a copy does not take over.
	[System.NonSerialized] UIPanel mPanel;
	[System.NonSerialized] UIScrollView mScroll;
	[System.NonSerialized] bool mHorizontal;
	[System.NonSerialized] bool mFirstTime = true;
	[System.NonSerialized] List<Transform> mChildren = new List<Transform>();

	protected virtual void Start ()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mPanel != null) mPanel.onClipMove = delegate { WrapContent(); };
		mFirstTime = false;
	}

	bool CacheScrollView ()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = (mPanel != null) ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null || mScroll.movement > UIScrollView.Movement.Vertical) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	// Takes the children in their order (ties in child order) along the scroll direction and lines them up one itemSize apart.
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		mChildren = mChildren.OrderBy(t => (mHorizontal ? 1f : -1f) * Axis(t.localPosition)).ToList();
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	public void WrapContent ()
	{
		if (mScroll == null || mChildren.Count == 0) return;
		Vector3 c0 = transform.InverseTransformPoint(mPanel.worldCorners[0]);
		Vector3 c2 = transform.InverseTransformPoint(mPanel.worldCorners[2]);
		float center = (Axis(c0) + Axis(c2)) * 0.5f;
		float min = Axis(c0) - itemSize, max = Axis(c2) + itemSize;
		float extents = itemSize * mChildren.Count * 0.5f;

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			float distance = Axis(t.localPosition) - center;
			if (distance < -extents || distance > extents)
			{
				float shift = (distance < 0f ? 2f : -2f) * extents;
				Vector3 pos = t.localPosition + (mHorizontal ? new Vector3(shift, 0f, 0f) : new Vector3(0f, shift, 0f));
				int realIndex = Mathf.RoundToInt(Axis(pos) / itemSize);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
			}
			else if (mFirstTime) UpdateItem(t, i);
			if (cullContent)
			{
				float p = Axis(t.localPosition);
				t.gameObject.SetActive(p > min && p < max);
			}
		}
	}

	float Axis (Vector3 v) { return mHorizontal ? v.x : v.y; }

	// realIndex counts itemSize steps from the first row: up or right is positive.
	protected virtual void UpdateItem (Transform item, int index)
	{
		if (onInitializeItem == null) return;
		onInitializeItem(item.gameObject, index, Mathf.RoundToInt(Axis(item.localPosition) / itemSize));
	}
}
