/*
 * At Start, adds this object's UIScrollView, if it has one, to a static set shared by every
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollViewContainer : MonoBehaviour {
	public static HashSet<UIScrollView> scrollViews = new HashSet<UIScrollView>();
	void Start () {
		UIScrollView scrollView = GetComponent<UIScrollView>();
		if(scrollView != null)
		{
			scrollViews.Add(scrollView);
		}
	}
	void Update () {
	}
}
