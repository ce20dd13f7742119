/*
 * Works the same way as the sound toggle, but for music. Child 0 is shown when music is on and
 * child 1 when it is off. The choice is stored as 1 or 0 through the user info service and then
 * passed to the UI audio controller's music volume. Start applies the saved value when the object
 * loads.
 */
using UnityEngine;

public class MusicActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MUSIC_CLOSE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MUSIC_OPEN);
		int aoi = ServiceFactory.SharedFactory.GetUserInfoService().GetMusicStutas ();
		// Only a stored value of 1 opens music; any other value closes it.
		if(1 == aoi){
            OpenMusic();
        }
        else{
            CloseMusic();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenMusic(){
		this.transform.GetChild(0).transform.gameObject.SetActive(true);
		this.transform.GetChild(1).transform.gameObject.SetActive(false);
		ServiceFactory.SharedFactory.GetUserInfoService ().SetMusicStutas (1);
		// The value passed on is read back from the service after the set, not taken from the
		// constant above.
		UIAudioController.sharedUIAudio ().SetMusicVolumes (ServiceFactory.SharedFactory.GetUserInfoService().GetMusicStutas());
	}
	
	public void CloseMusic()
	{
		this.transform.GetChild(1).transform.gameObject.SetActive(true);
		this.transform.GetChild(0).transform.gameObject.SetActive(false);
		ServiceFactory.SharedFactory.GetUserInfoService ().SetMusicStutas (0);
		UIAudioController.sharedUIAudio ().SetMusicVolumes (ServiceFactory.SharedFactory.GetUserInfoService ().GetMusicStutas ());
	}
}
