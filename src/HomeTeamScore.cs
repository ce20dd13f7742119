/*
 * Shows the base score multiplier on this object's UILabel. Start registers for the team score
 * refresh notification and writes the initial value. HomeTeamScoreRefresh waits 0.3 seconds and
 * then repeats the update with a sound and a two-second particle effect. Each update also stores
 * the shown value as the last score multiplier.
 */
using System.Collections;
using UnityEngine;

public class HomeTeamScore : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH);
		float multiple = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier();
		// "f1" formats to one decimal place; for example, a multiplier of 2 shows as "2.0".
		transform.GetComponent<UILabel>().text = multiple.ToString("f1");
		ServiceFactory.SharedFactory.GetUserInfoService().SetLastScoreMultiplier(multiple);

	}

	// Update is called once per frame
	void Update () {

	}

	public void HomeTeamScoreRefreshDelay()
	{
		UIAudioController.sharedUIAudio().scoreMultiplierAudio.Play();
		StartCoroutine(OpenTexiao());
		float multiple = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier();
		transform.GetComponent<UILabel>().text = multiple.ToString("f1");
		ServiceFactory.SharedFactory.GetUserInfoService().SetLastScoreMultiplier(multiple);
	}
	public IEnumerator HomeTeamScoreRefresh()
	{
		yield return new WaitForSeconds(0.3f);
		HomeTeamScoreRefreshDelay();
	}

	IEnumerator OpenTexiao(){
		GameObject renwushutexiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		renwushutexiao.transform.parent = transform;
		renwushutexiao.transform.localScale = Vector3.one;
		renwushutexiao.transform.localPosition = new Vector3 (-0f, -35f, -420);

		// The particle object is parented to this label and destroyed after two seconds.
		yield return new WaitForSeconds (2f);
		Destroy (renwushutexiao);

	}

}
