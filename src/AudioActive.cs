/*
 * Keeps the sound setting in step across two child objects, the user info service and the UI audio
 * controller. Child 0 is shown when sound is on and child 1 when it is off. The setting is stored
 * as 1 or 0. Start reads the saved value and applies it through OpenAudio or CloseAudio, so the
 * display and volume match it on load.
 */
using UnityEngine;

public class AudioActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_AUDIO_CLOSE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_AUDIO_OPEN);
		int aoi = ServiceFactory.SharedFactory.GetUserInfoService().GetAudioStutas ();
		// Only 1 turns sound on; every other stored value is treated as off.
		if(1 == aoi){
            OpenAudio();
        }
        else{
            CloseAudio();
        }
		// Runs after OpenAudio or CloseAudio, so the list is cleared after the CheatsAdd_1 call
		// that either method makes during start-up.
		GeneralControler.cheatsList.Clear ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenAudio(){
		this.transform.GetChild(0).transform.gameObject.SetActive(true);
		this.transform.GetChild(1).transform.gameObject.SetActive(false);
		ServiceFactory.SharedFactory.GetUserInfoService ().SetAudioStutas (1);
		// The volume gets the status read back from the service, not the literal 1, so it receives
		// whatever the service returns after the set.
		UIAudioController.sharedUIAudio ().SetAudioVolmes (ServiceFactory.SharedFactory.GetUserInfoService ().GetAudioStutas ());
		GeneralControler.CheatsAdd_1 ();
    }

    public void CloseAudio()
    {
		this.transform.GetChild(1).transform.gameObject.SetActive(true);
		this.transform.GetChild(0).transform.gameObject.SetActive(false);
		ServiceFactory.SharedFactory.GetUserInfoService ().SetAudioStutas (0);
		UIAudioController.sharedUIAudio ().SetAudioVolmes (ServiceFactory.SharedFactory.GetUserInfoService ().GetAudioStutas ());
		GeneralControler.CheatsAdd_1 ();
	}
}
