/*
 * Spawns power-up and hit particle effects from the shared ObjectPool, parents them to fixed
 * children of the player's transform, and returns them to the pool either after a set delay or
 * when the matching Recycle method is called. Enlarge, shield, magnet and double-coin effects
 * persist and share a priority rule. Each of their Create methods runs SetParticleSequnece so that
 * only the highest-priority effect stays active. Recycling enlarge, shield or magnet runs
 * ResetCurrnetParticle, which brings back the next effect whose component still reports time left.
 * Start must run first, because it gives those four fields an inactive placeholder.
 */
using UnityEngine;

public class ToolParticleActiveManager : MonoBehaviour 
{
	public GameObject shieldParticle;
	public GameObject rushParticle;
	public GameObject rushLineParticle;
	public GameObject magnetParticle;
	public GameObject enlargeParticle;
	public GameObject doubleCoinParticle;

	public GameObject playingUI;
	public GameObject touchSideObsticeleParicle;
	public GameObject acceleratorParticle;
	public GameObject getToolParticle;
	public GameObject startRushLine;
	public GameObject nullObj;

	void Start()
	{
		// Find needs an active object named PlayingUI in the scene; the rush lines are later
		// parented under its first grandchild.
		playingUI = GameObject.Find("PlayingUI").gameObject;
		// The four priority fields start out pointing at this inactive object, so
		// SetParticleSequnece and ResetCurrnetParticle can read activeSelf before any of those
		// effects exists.
		nullObj = new GameObject();
		nullObj.gameObject.SetActive(false);
		shieldParticle = nullObj;
		magnetParticle = nullObj;
		enlargeParticle = nullObj;
		doubleCoinParticle = nullObj;
	}

	public void CreateGetFlyEnergyParticle()
	{
		getToolParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/feixingnengliangfankui",null,null);
		
		// Most effects hang from this same path (child 3, then first child three levels down, then
		// child 2), so changing the player's hierarchy breaks each line that uses it.
		getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		getToolParticle.transform.localScale = Vector3.one;
		// Raised 0.75 units above the attach point, unlike the other player-attached effects,
		// which sit at its origin.
		getToolParticle.transform.localPosition = new Vector3(0,0.75f,0);
		getToolParticle.transform.localRotation = Quaternion.identity;
		// One-shot effect returned to the pool after 1 s, so no Recycle method is needed.
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle,1f);
	}

	public void CreateGetToolParticle()
	{
		getToolParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chidaoju",null,null);

		getToolParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		getToolParticle.transform.localScale = Vector3.one;
		getToolParticle.transform.localPosition = Vector3.zero;
		getToolParticle.transform.localRotation = Quaternion.identity;
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(getToolParticle,0.5f);
	}

	public void CreateTouchSideObsticeleParicle()
	{
		touchSideObsticeleParicle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/pengzhuang",null,null);

		touchSideObsticeleParicle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		touchSideObsticeleParicle.transform.localScale = Vector3.one;
		touchSideObsticeleParicle.transform.localPosition = Vector3.zero;
		touchSideObsticeleParicle.transform.localRotation = Quaternion.identity;
		// Returned automatically after 0.2 s; RecycleTouchSideObsticeleParicle can return the
		// latest one sooner.
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(touchSideObsticeleParicle,0.2f);
	}

	public void RecycleTouchSideObsticeleParicle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(touchSideObsticeleParicle);
	}

	public void CreateShieldParticle()
	{
		shieldParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun",null,null);

		shieldParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		shieldParticle.transform.localScale = Vector3.one;
		shieldParticle.transform.localPosition = Vector3.zero;
		shieldParticle.transform.localRotation = Quaternion.identity;
		// Shield outranks magnet and double coin, so those are hidden here, unless enlarge is
		// showing, in which case the new shield itself is returned.
		SetParticleSequnece();
	}

	public void RecycleShieldParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(shieldParticle);

		// A short break effect takes the steady shield's place and goes back to the pool after 2
		// s.
		GameObject shieldParticle_shortTime =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun_pengzhuangxiaoshi",null,null);

		shieldParticle_shortTime.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		shieldParticle_shortTime.transform.localPosition = Vector3.zero;
		shieldParticle_shortTime.transform.localRotation = Quaternion.identity;
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(shieldParticle_shortTime,2);

		// Brings back the next effect that still has time left, for example the magnet if its
		// duration is above 0.
		ResetCurrnetParticle();

	}

	public void CreateRushParticle()
	{
		rushParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/congci",null,null);

		rushParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2) ;

		rushParticle.transform.localScale = Vector3.one;
		rushParticle.transform.localPosition = Vector3.zero;
		rushParticle.transform.localRotation = Quaternion.identity;

		// Rush also places a line effect under PlayingUI's first grandchild, 50 units up;
		// RecycleRushParticle returns it together with rushParticle.
		startRushLine =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jizhongxian",null,null);
		ParticleHelper.ResetAllParticles(startRushLine);
		startRushLine.transform.parent =  playingUI.transform.GetChild(0).GetChild(0).transform;
		
		startRushLine.transform.localScale = Vector3.one;
		startRushLine.transform.localPosition =new Vector3(0,50,0);
		startRushLine.transform.localRotation = Quaternion.identity;
	}

	public void RecycleRushParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(rushParticle);
		ObjectPool.DefaultObjectPool.returnObjectToPool(startRushLine);
}


	public void CreatAcceleratorParticle()
	{
		// If an object named with the accelerator's pool path is already under child 4, the
		// previous accelerator and its UI line go back to the pool before the fields are
		// overwritten with a new pair.
		for (int i = 0;i < Player.sharedPlayer().transform.GetChild(4).childCount;i++)
		{
			if (Player.sharedPlayer().transform.GetChild(4).GetChild(i).gameObject.name == "particles/Xiaocongci")
			{
				RecycleAcceleratorParticle();
			}	
		}

		acceleratorParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/Xiaocongci",null,null);
		ParticleHelper.ResetAllParticles(acceleratorParticle);

		// Parented to child 4, not to the attach point shared by the other effects.
		acceleratorParticle.transform.parent = Player.sharedPlayer().transform.GetChild(4);
		acceleratorParticle.transform.localScale = Vector3.one;
		acceleratorParticle.transform.localPosition = Vector3.zero;
		acceleratorParticle.transform.localRotation = Quaternion.identity;

		SetParticleSequnece();

		rushLineParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jizhongxian",null,null);
		ParticleHelper.ResetAllParticles(rushLineParticle);
		rushLineParticle.transform.parent = playingUI.transform.GetChild(0).GetChild(0).transform;
		rushLineParticle.transform.localScale = Vector3.one;
		rushLineParticle.transform.localPosition = new Vector3(0,50,0);
		rushLineParticle.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Returns whichever accelerator and line the fields last held; no priority check follows.
	/// </summary>
	public void RecycleAcceleratorParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(acceleratorParticle);
		ObjectPool.DefaultObjectPool.returnObjectToPool(rushLineParticle);
	}

	public void CreateEnlargeParticle()
	{
		enlargeParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/juesebianda",null,null);
		ParticleHelper.ResetAllParticles(enlargeParticle);
		enlargeParticle.transform.parent = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
		enlargeParticle.transform.localScale = Vector3.one;
		enlargeParticle.transform.localPosition = Vector3.zero;
		enlargeParticle.transform.localRotation = Quaternion.identity;
		SetParticleSequnece();
	}

	public void RecycleEnlargeParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(enlargeParticle);
		ResetCurrnetParticle();
	}

	public void CreateDoubleCoinParticle()
	{
		doubleCoinParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/shuangbeijinbi",null,null);
		ParticleHelper.ResetAllParticles(doubleCoinParticle);
		doubleCoinParticle.transform.parent =  Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);

		doubleCoinParticle.transform.localScale = Vector3.one;
		doubleCoinParticle.transform.localPosition = Vector3.zero;
		doubleCoinParticle.transform.localRotation = Quaternion.identity;
		SetParticleSequnece();
	}

	/// <summary>
	/// Double coin has the lowest priority, so there is nothing lower to restore afterwards.
	/// </summary>
	public void RecycleDoubleCoinParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
	}

	public void CreateMagnetParticle()
	{
		magnetParticle =ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/citie",null,null);
		ParticleHelper.ResetAllParticles(magnetParticle);

		magnetParticle.transform.parent =  Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);

		magnetParticle.transform.localScale = Vector3.one;
		magnetParticle.transform.localPosition = Vector3.zero;
		magnetParticle.transform.localRotation = Quaternion.identity;
		SetParticleSequnece();
	}

	public void RecycleMagnetParticle()
	{
		ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
		ResetCurrnetParticle();
	}

	/// <summary>
	/// Keeps the order enlarge &gt; shield &gt; magnet &gt; double coin by returning lower effects
	/// while a higher one is active. Example: shield and double coin are active and enlarge is not,
	/// so the first block is skipped, the second returns magnet and double coin, and the third
	/// finds neither active, leaving only the shield.
	/// </summary>
	public void SetParticleSequnece()
	{
		if (enlargeParticle.activeSelf)
		{
			// While enlarge shows, all three lower effects are returned together as soon as any
			// one of them is active.
			if (shieldParticle.activeSelf || magnetParticle.activeSelf || doubleCoinParticle.activeSelf )
			{
				ObjectPool.DefaultObjectPool.returnObjectToPool(shieldParticle);
				ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
				ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
			}
		}

		if (shieldParticle.activeSelf)
		{
			if (magnetParticle.activeSelf || doubleCoinParticle.activeSelf)
			{
				ObjectPool.DefaultObjectPool.returnObjectToPool(magnetParticle);
				ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
			}
		}

		if (magnetParticle.activeSelf && doubleCoinParticle.activeSelf)
		{
			ObjectPool.DefaultObjectPool.returnObjectToPool(doubleCoinParticle);
		}
	}

	/// <summary>
	/// Re-creates at most one effect per call: the highest-priority one that is inactive, has
	/// duration left and is not outranked by an active effect. Example: enlarge and shield are
	/// inactive, shield duration 0, magnet 3, double coin 5, so only CreateMagnetParticle runs, and
	/// double coin stays hidden until the magnet is recycled.
	/// </summary>
	public void ResetCurrnetParticle()
	{
		// Shield, MagnetManager and DoubleCoinManager must sit on this same GameObject.
		float shieldDuration = transform.GetComponent<Shield>().GetDuration();
		float magnetDuration = transform.GetComponent<MagnetManager>().GetDuration();
		float doubleCoinDuration = transform.GetComponent<DoubleCoinManager>().GetDuration();
		
		if (!shieldParticle.activeSelf && shieldDuration > 0 && !enlargeParticle.activeSelf)
		{
			CreateShieldParticle();
		}
		else if (!magnetParticle.activeSelf && magnetDuration > 0 && !enlargeParticle.activeSelf && !shieldParticle.activeSelf)
		{
			CreateMagnetParticle();
		}
		else if(!doubleCoinParticle.activeSelf && doubleCoinDuration > 0 && !enlargeParticle.activeSelf && !shieldParticle.activeSelf && !magnetParticle.activeSelf)
		{
			CreateDoubleCoinParticle();
		}
		else
		{}
	}

}
