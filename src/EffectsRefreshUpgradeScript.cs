/*
 * Drives an upgrade effect panel through four child objects, indexed 0 to 3, each bound in Start
 * to a show notification and a matching hide notification. Show handlers toggle their child rather
 * than only enabling it, while hide handlers always deactivate it. The fourth child also plays an
 * alpha fade on a texture and sets MyButton.isFreeze, which its hide handler resets, so that hide
 * must follow the animation for input to be unfrozen.
 */
using UnityEngine;
using Holoville.HOTween;

public class EffectsRefreshUpgradeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION);

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION_HIDE);





	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Child order in the hierarchy matters: indices 0, 1, 2 and 3 map to the first, then, finally
	/// and animation stages.
	/// </summary>
	public void EffectsRefreshUpgradeFirst()
	{
		if (!transform.GetChild(0).gameObject.activeSelf)
		{
			transform.GetChild(0).gameObject.SetActive(true);

		}
		else{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	public void EffectsRefreshUpgradeFirstHide()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	public void EffectsRefreshUpgradeThen()
	{
		if (!transform.GetChild(1).gameObject.activeSelf)
		{
			transform.GetChild(1).gameObject.SetActive(true);
		}
		else{
			transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	public void EffectsRefreshUpgradeThenHide()
	{
		transform.GetChild(1).gameObject.SetActive(false);
	}

	public void EffectsRefreshUpgradeFinally()
	{
		if (!transform.GetChild(2).gameObject.activeSelf)
		{
			transform.GetChild(2).gameObject.SetActive(true);
		}
		else{
			transform.GetChild(2).gameObject.SetActive(false);
		}
	}

	public void EffectsRefreshUpgradeFinallyHide()
	{
		transform.GetChild(2).gameObject.SetActive(false);
	}
	
	public void EffectRefreshUpgradeAnimation()
	{
		//屏蔽所有点击	
		MyButton.isFreeze = true;

		if (!transform.GetChild(3).gameObject.activeSelf)
		{
			transform.GetChild(3).gameObject.SetActive(true);
			// Enables the texture inside the "dangban" object so that the fade below is visible.
			transform.GetChild(3).GetChild(0).FindChild("dangban").GetChild(0).gameObject.SetActive(true);
			UITexture anim = transform.GetChild(3).GetChild(0).FindChild("dangban").GetChild(0).gameObject.GetComponent<UITexture>();


			// Three linear alpha tweens run in sequence: to 1 over 0.2 s, held at 1 for 1 s, then
			// to 0 over 0.15 s, 1.35 s in all.
			Sequence TGQ1 = new Sequence();
			TGQ1.Append(HOTween.To(anim, 0.2f, "alpha", 1, false, EaseType.Linear, 0));
			TGQ1.Append(HOTween.To(anim, 1f, "alpha", 1, false, EaseType.Linear, 0));
			TGQ1.Append(HOTween.To(anim, 0.15f, "alpha", 0, false, EaseType.Linear, 0));

			TGQ1.Play();
		}
		else{
			transform.GetChild(3).gameObject.SetActive(false);
		}
	}

	public void EffectRefreshUpgradeAnimationHide()
	{
		// Unfreezes the input that the animation handler froze.
		MyButton.isFreeze = false;
		transform.GetChild(3).gameObject.SetActive(false);
	}



}
