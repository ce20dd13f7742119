using UnityEngine;

public class AudioSettingControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Posts only. The Active components that observe these names do the switching and saving.
    /// </summary>
    public void CloseAudio()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_AUDIO_CLOSE);
    }

    public void OpenAudio()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_AUDIO_OPEN);
    }
}
