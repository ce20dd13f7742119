// Stand-in for NGUI's UIEventListener: hands the OnClick message on to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	[System.NonSerialized] public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return (listener != null) ? listener : go.AddComponent<UIEventListener>();
	}
}
