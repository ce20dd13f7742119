/*
 * Warms up a scene over many frames so that later first use costs less. Update starts
 * PreloadObjects once, after frame 5. The coroutine unloads unused assets, then takes pooled coins
 * and road prefabs and returns them. It activates the children of several named scene objects one
 * per frame and enables FirstRoadBootstrap. It ends by posting INGAME_GAME_INIT_COMPLETE.
 * PreloadGroup and ReturnPreloadedObjs share preloadObjs: the first fills it with pooled objects
 * it keeps out, and the second gives them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPreloader : MonoBehaviour {
	
	/// <summary>
	/// Objects in this list stay out of the pool until ReturnPreloadedObjs hands them back.
	/// </summary>
	IList<GameObject> preloadObjs = new List<GameObject>();
	/// <summary>
	/// This flag makes Update start the coroutine only once.
	/// </summary>
	bool started = false;
	
	IEnumerator PreloadObjects()
	{
		Resources.UnloadUnusedAssets();
		yield return null;
		
		
		
		int initialCoinCount = 40;
		IList<GameObject> coins = new List<GameObject>();
		// All 40 coins are taken before any is returned, with a frame between, so they are all out
		// of the pool at the same time.
		for (int i = 0; i < initialCoinCount; i++)
		{
			GameObject obj = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin", null, null);
			coins.Add(obj);
		}
		yield return null;
		for (int i = 0; i < initialCoinCount; i++)
		{
			ObjectPool.DefaultObjectPool.returnObjectToPool(coins[i]);
		}
		
		yield return null;
		
		
		GameObject playingUI = GameObject.Find("PlayingUIPanel");
		// The yield inside the loop activates one child per frame, so a panel with N children
		// takes N frames.
		for (int i = 0; i < playingUI.transform.childCount; i++)
		{
			playingUI.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		// This sea start is taken from the pool and never returned. It is parked at (4000, 4000,
		// 0) and renamed.
		GameObject seaStart = ObjectPool.DefaultObjectPool.GetObjectFromPool("road-sea-start", null, null);
		seaStart.transform.position = new Vector3(4000, 4000, 0);
		seaStart.name = "road-sea-start";
		yield return null;
		
		// Momo must have at least five children, because indices 3 and 4 are read later.
		GameObject momo = GameObject.Find("Momo");
		for (int i = 0; i < momo.transform.childCount; i++)
		{
			momo.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		Player.sharedPlayer().Init();
		yield return null;
		
		GameObject roadStart = GameObject.Find("road-vvv");
		
		yield return null;
		// Each Preload call is followed by a yield, so each road prefab is cycled in its own
		// frame.
		Preload("road-cave");
		yield return null;
		Preload("road-cave-start");
		yield return null;
		Preload("road-cave-end-short");
		yield return null;
		Preload("road-to-alley-left");
		yield return null;
		Preload("road-to-alley-right");
		yield return null;
		
		Preload("road-xiang-left");
		yield return null;
		
		Preload("road-xiang-right");
		yield return null;
		Preload("road-xiang-exit-left");
		yield return null;
		
		Preload("road-xiang-right-haigu");
		yield return null;
		Preload("road-xiang-exit-right-haigu");
		yield return null;
		
		Preload("road-curve-left-long");
		yield return null;
		Preload("road-curve-right-long");
		yield return null;
		
		Preload("road-split");
		yield return null;
		
		
		Preload("road-kaikuodongxue");
		yield return null;
		
		
		Preload("road-kaikuodongxue-h1");
		yield return null;

		Preload("road-kaikuodongxue-exit");
		yield return null;
		
		
		
		Preload("road-kaikuodongxue-exit-l1");
		yield return null;
		
		
		
		GameObject seaFollowerTrigger = momo.transform.GetChild(3).gameObject;		
		for (int i = 0; i < seaFollowerTrigger.transform.childCount; i++)
		{
			seaFollowerTrigger.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		GameObject container = GameObject.Find("Container");
		for (int i = 0; i < container.transform.childCount; i++)
		{
			container.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		GameObject roadFollowerTrigger = momo.transform.GetChild(4).gameObject;
		for (int i = 0; i < roadFollowerTrigger.transform.childCount; i++)
		{
			roadFollowerTrigger.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		 // Bootstrap is enabled only after the road prefabs, the trigger children and the
		 // Container children are all active.
		 roadStart.GetComponent<FirstRoadBootstrap>().enabled = true;
		
		
		yield return null;
		
		GameObject resultControl = GameObject.Find("ResultControl");
		// ResultControl is moved to x 10000 before its page's children are activated.
		resultControl.transform.localPosition = new Vector3(10000, 0, 0);
		Transform resultPage =  resultControl.transform.GetChild(0);
		for (int i = 0 ; i < resultPage.childCount; i++)
		{
			resultPage.transform.GetChild(i).gameObject.SetActive(true);
			yield return null;
		}
		
		
		GameObject coinEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("coinEffect", null, null);
		ParticleSystem effect1 = coinEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
		effect1.Play();
		
		// The effect is played and then returned in the same frame.
		ObjectPool.DefaultObjectPool.returnObjectToPool(coinEffect);

		// The completion notice is posted last, after every warm-up step has run.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);

	}
	
	
	/// <summary>
	/// Every child not tagged "composite" gets a pooled instance, requested by the child's name
	/// with this transform passed as both transform arguments. A missing group only logs an error.
	/// </summary>
	void PreloadGroup(string groupName) {
		GameObject group = GameObject.Find(groupName);
		if (group != null)
		{
			for (int i = 0; i < group.transform.childCount; i++)
			{
				if (group.transform.GetChild(i).gameObject.tag != "composite")
				{
					preloadObjs.Add(ObjectPool.DefaultObjectPool.GetObjectFromPool(group.transform.GetChild(i).gameObject.name, transform, transform));
				}
			}
		}
		else
		{
			Debug.LogError ("group " + groupName + " is null");
		}
	}

	void Preload(string objectName) {
		GameObject road = ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName, transform, transform);
		if (road == null)
		{
			Debug.Log ("failed to preload " + objectName);
		}
		// The object is returned right after it is taken, even when it is null.
		ObjectPool.DefaultObjectPool.returnObjectToPool(road);
	}
	
	// Update is called once per frame
	void Update () {
		// The check passes from frame 6 on, so the preload starts a few frames after the scene
		// begins.
		if (Time.frameCount > 5 && !started)
		{
			started = true;
			StartCoroutine(PreloadObjects());
		}
	}
	
	
	
	void ReturnPreloadedObjs() {
		foreach (GameObject obj in preloadObjs)
		{
			ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
		}
		// Clearing the list after returning the objects keeps a second call from returning the
		// same objects again.
		preloadObjs.Clear();
	}
}
