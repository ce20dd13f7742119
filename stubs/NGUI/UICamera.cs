// Stand-in for NGUI's UICamera: the host delivers a click (or any other event) to an object here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Sends funcName to every component of go, as NGUI does for a touch: Notify(go, "OnClick", null).
	// UIEventListener and the object's own scripts pick it up; an inactive object gets nothing.
	public static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
