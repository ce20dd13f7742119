/*
 * Keeps reusable GameObjects grouped by name, so callers can take one out and hand it back instead
 * of instantiating and destroying it. One pool is created lazily through DefaultObjectPool, and
 * returned objects are deactivated and parented under a single inactive holder. GetObjectFromPool
 * reuses a parked object when one exists and otherwise loads a prefab from Resources. Loading a
 * new level destroys every pooled object and drops the shared instance, so the next access builds
 * a fresh pool.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 对象池在切换Scene的时候，默认就会销毁掉.
/// 所以减少在进入scene 时候合理使用.
/// 看看下面代码就知道object pool什么时候会被创建了.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	/// <summary>
	/// Builds the pool, its inactive holder and the empty dictionary on first use, and again after
	/// OnDestroy or OnLevelWasLoaded has cleared sharedObjectPool.
	/// </summary>
	public static ObjectPool DefaultObjectPool {
		get {
			if (!sharedObjectPool) {
				GameObject objectPool = new GameObject ("Default Object Pool");
				sharedObjectPool = objectPool.AddComponent<ObjectPool> ();
				sleepObject = new GameObject ("sleep object");
				sleepObject.SetActive (false);
				sharedObjectPool.pools = new Dictionary<string, IList<ICollection<GameObject>>> ();
			}
			return sharedObjectPool;
		}
	}

	private static ObjectPool sharedObjectPool;
	private static GameObject sleepObject;
	
	/// <summary>
	/// Each name maps to a two-element list: index 0 is the set of objects handed out, index 1 the
	/// set parked and ready for reuse.
	/// </summary>
	private IDictionary<string, IList<ICollection<GameObject>>> pools;

	protected virtual void OnDestroy ()
	{
		sharedObjectPool = null;
		sleepObject = null;
	}
	
	public GameObject GetSleepObject ()
	{
		return sleepObject;
	}
	
	private void resetObjectIfNecessary (GameObject gameObject, Transform bornTransform = null, Transform localTransform = null)
	{
		// Only objects tagged Respawn that carry a PoolObjectBehavior get Reset with the caller's
		// transforms; other objects are returned as they are.
		if (gameObject.tag.Equals ("Respawn")) {
			PoolObjectBehavior poolObjectBehaviorComp = gameObject.GetComponent<PoolObjectBehavior> ();
			if (poolObjectBehaviorComp != null) {
				poolObjectBehaviorComp.Reset (bornTransform, localTransform);
			}
		}
	}

	protected virtual void enableOldGameObject (GameObject obj)
	{
		obj.transform.parent = null;
		obj.SetActive (true);
	}
	


	public GameObject GetObjectFromPool (string objectName, Transform bornTransform = null, Transform localTransform = null)
	{
		IList<ICollection<GameObject>> objects = null;
		pools.TryGetValue (objectName, out objects);
		if (objects == null) {
			objects = new List<ICollection<GameObject>> (2); // 0 means the set in use, 1 means unused
			objects.Add (new HashSet<GameObject> ());
			objects.Add (new HashSet<GameObject> ());
			pools [objectName] = objects;
		}
		ICollection<GameObject> inUseObjects = objects [0];
		ICollection<GameObject> unusedObjects = objects [1];
		// HashSet order is unspecified, so any parked object may be picked; it is unparented and
		// activated before Reset runs on it.
		if (unusedObjects.Count > 0) {
			IEnumerator<GameObject> iter = unusedObjects.GetEnumerator ();
			iter.MoveNext ();
			GameObject gameObject = iter.Current;
			enableOldGameObject (gameObject);
			resetObjectIfNecessary (gameObject, bornTransform, localTransform);
			unusedObjects.Remove (gameObject);
			inUseObjects.Add (gameObject);
			if (!gameObject.activeSelf) {
				Debug.Log ("old is not active!!!");
			}
			// Reused and new objects are both placed at the same far-off point, and the pool does
			// not position them otherwise, so that is up to the caller.
			gameObject.transform.position = new Vector3 (-9999, -9999, -9999);
			return gameObject;
		}
		GameObject current;
		// The name prefix picks the Resources folder, e.g. "seer_x" loads
		// "PrimitiveObjects/seer/seer_x", while a name with neither prefix loads straight from
		// "PrimitiveObjects/".
		if (objectName.StartsWith ("f_")) {
			UnityEngine.Object oldObj = Resources.Load ("PrimitiveObjects/fudao/" + objectName);
			if (oldObj == null) {
				Debug.LogError ("objectName " + objectName + " cannot be instantiated!!!!");
			}
			current = (GameObject)UnityEngine.Object.Instantiate (oldObj);
		} else if (objectName.StartsWith ("seer_")) {
			UnityEngine.Object oldObj = Resources.Load ("PrimitiveObjects/seer/" + objectName);
			if (oldObj == null) {
				Debug.LogError ("objectName " + objectName + " cannot be instantiated!!!!");
			}
			current = (GameObject)UnityEngine.Object.Instantiate (oldObj);
		} else {
			UnityEngine.Object oldObj = Resources.Load ("PrimitiveObjects/" + objectName);
			if (oldObj == null) {
				Debug.LogError ("objectName " + objectName + " cannot be instantiated!!!!");
			}
			current = (GameObject)UnityEngine.Object.Instantiate (oldObj);
		}
		// Naming the clone after the requested key is what lets returnObjectToPool find its pool
		// through gameObject.name.
		current.name = objectName;
		
		inUseObjects.Add (current);
		resetObjectIfNecessary (current, bornTransform, localTransform);
		
		current.transform.position = new Vector3 (-9999, -9999, -9999);
		
		return current;
	}

	protected virtual void disableOldGameObject (GameObject obj)
	{
		obj.transform.parent = sleepObject.transform;
		obj.SetActive (false);
	}

	public void returnObjectToPoolWithDelay (GameObject obj, float delay)
	{
		StartCoroutine (returnObjectToPoolWithDelayPrivate (obj, delay));
	}
	
	private IEnumerator returnObjectToPoolWithDelayPrivate (GameObject obj, float delay)
	{
		yield return new WaitForSeconds (delay);
		returnObjectToPool (obj);
	}

	public void returnObjectToPool (GameObject gameObject)
	{
		disableOldGameObject (gameObject);
		IList<ICollection<GameObject>> objects = null;
		// An object whose name matches no pool is still deactivated and parked, but it is recorded
		// in neither set.
		pools.TryGetValue (gameObject.name, out objects);
		if (objects != null) {
			ICollection<GameObject> inUseObjects = objects [0];
			ICollection<GameObject> unusedObjects = objects [1];
			inUseObjects.Remove (gameObject);
			unusedObjects.Add (gameObject);
		}
	}
	
	private void OnLevelWasLoaded (int level)
	{
		// Destroys the objects in both the in-use and the parked sets, then clears the dictionary
		// and the shared reference so the new level starts with an empty pool.
		foreach (string key in pools.Keys) {
			foreach (ICollection<GameObject> collection in pools[key]) {
				foreach (GameObject obj in collection) {
					DestroyImmediate (obj);
				}
			}
		}
		pools = null;
		sharedObjectPool = null;
	}
}
