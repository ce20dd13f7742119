using UnityEngine; 
using Holoville.HOTween;

public class GoToChallange : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any observer registered for UI_START_CHALLANGE receives this; this script does not start the
	/// challenge itself.
	/// </summary>
	void StartChallange()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_CHALLANGE);
	}
}
