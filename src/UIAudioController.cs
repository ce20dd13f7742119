using UnityEngine;

/// <summary>
/// The home UI's sounds. The background music is the AudioSource on this object; the named
/// sources are the sound effects. A volume status of 1 is on and 0 is off.
/// </summary>
public class UIAudioController : MonoBehaviour {

	public AudioSource buyCardOrPetOnceAudio;
	public AudioSource buyCardFiveTimesAudio;
	public AudioSource cardEvalutionAudio;
	public AudioSource prizePanelAudio;
	public AudioSource scoreMultiplierAudio;
	public AudioSource buySuccessAudio;
	public AudioSource petAndTailUpgradeAudio;
	public AudioSource taskBookTexiaoAudio;
	public AudioSource toolUpgradeAudio;
	public AudioSource badgeUpgradeAudio;

	private static UIAudioController sharedInstance;

	public static UIAudioController sharedUIAudio() {
		if (sharedInstance == null) {
			sharedInstance = (UIAudioController)FindObjectOfType(typeof(UIAudioController));
		}
		return sharedInstance;
	}

	void Awake () {
		sharedInstance = this;
	}

	void Start () {
		GetComponent<AudioSource>().Play();
	}

	public void SetMusicVolumes(int musicStatus) {
		GetComponent<AudioSource>().volume = musicStatus;
	}

	public void SetAudioVolmes(int audioStatus) {
		AudioSource[] effects = {buyCardOrPetOnceAudio, buyCardFiveTimesAudio, cardEvalutionAudio, prizePanelAudio, scoreMultiplierAudio,
			buySuccessAudio, petAndTailUpgradeAudio, taskBookTexiaoAudio, toolUpgradeAudio, badgeUpgradeAudio};
		foreach (AudioSource effect in effects) {
			effect.volume = audioStatus;
		}
	}
}
