using UnityEngine;

/// <summary>
/// A button that, when clicked, sends onClickName to the target object. While isFreeze is set
/// (during animations and scene starts) no button reacts.
/// </summary>
public class MyButton : MonoBehaviour
{
	public static bool isFreeze;

	public GameObject target;
	public string onClickName;

	void OnClick()
	{
		if (isFreeze || target == null)
		{
			return;
		}
		target.SendMessage(onClickName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
