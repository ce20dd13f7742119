using UnityEngine;

public class MusicSetingControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each music toggle also calls CheatsAdd_0, so toggles count toward the cheats list.
	/// </summary>
	public void CloseMusic(){
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_MUSIC_CLOSE);
		GeneralControler.CheatsAdd_0 ();
	}

	public void OpenMusic(){
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_MUSIC_OPEN);
		GeneralControler.CheatsAdd_0 ();
	}

}
