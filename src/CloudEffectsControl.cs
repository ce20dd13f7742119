/*
 * On the cloud-effect notification, spawns a cloud particle under this object at a fixed local
 * position and scale and destroys it after 10 seconds. The field holds only the latest instance.
 */
using UnityEngine;

public class CloudEffectsControl : MonoBehaviour
{
	private GameObject cloudEffect;

	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this,NotificationConstant.INGAME_CLOUD_EFFECT_SHOW);
	}

	void Update ()
	{

	}

	public void CloudEffectShow ()
	{
		cloudEffect = Instantiate (Resources.Load ("particles/Fly_chuchang"))as GameObject;
		cloudEffect.transform.parent = this.transform;
		cloudEffect.transform.localPosition = new Vector3(-6.9f,-33.2f,-800);
		cloudEffect.transform.localScale = new Vector3(568,568,568);

		Destroy (cloudEffect, 10);
	}
}
