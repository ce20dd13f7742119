/*
 * Subscribes to score-refresh notifications; showing spawns a particle effect under this object
 * for two seconds, while hiding deactivates the first child.
 */
using UnityEngine;
using System.Collections;

public class EffectsRefreshUpgradeScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE_HIDE);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EffectsRefreshScore()
	{
		StartCoroutine(OpenTexiao());
	}

	public void EffectsRefreshScoreHide()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	IEnumerator OpenTexiao()
	{
		GameObject texiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		// The parent is set before scale and position so that both values are local to this
		// object.
		texiao.transform.parent = this.transform;
		texiao.transform.localScale = UnityEngine.Vector3.one;
		texiao.transform.localPosition = new Vector3(219.2607f, 213.4655f, 433.0915f);
		// Each call makes its own instance, so rapid repeats overlap, and each instance is
		// destroyed two seconds later by its own coroutine.
		yield return new WaitForSeconds(2);
		GameObject.Destroy(texiao);
	}

}
