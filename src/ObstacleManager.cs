using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out one pattern container's children along the current road path, a few per frame, and
/// returns pooled objects once the player is 40 units past them.
/// </summary>
public class ObstacleManager : MonoBehaviour {
	
	private const float frontlineDist = 400;
	
	private GameObject currentObstacleContainer;
	// this container is always the true last container, containers won't have overlapping problem now, no need for obstacleContainerToDelete so far
	private GameObject obstacleContainerToDelete;
	
	/// <summary>
	/// Order in which the current container's children are placed, taken from its ObstacleSorter.
	/// </summary>
	private int[] childIndices; // for efficient
	
	/// <summary>
	/// Next position in childIndices; equal to its length once the whole pattern is placed.
	/// </summary>
	private int current = 0;

	// the start of current path correspond to zProportion = 0
	// so every time we switch path, we should update this propotion so that objects can locate to the path accurately
	// once it goes negative, we should switch the path back to previous path
	// same with obstacles (no better way to do this)
	private float zProportionOfPassedPatterns = 0;

	/// <summary>
	/// zProportion of the last leaf placed, used to place the next pattern and to carry a pattern
	/// across a road seam.
	/// </summary>
	private float lastZProportion = 0;
	
	private Vector3 frontPoint;
	
	private bool stretchedToNoRoad = false;
	
	// whether we should do selection in update()
    bool selectNextOne;
	
	private Path nextPath;
	
	private Path currentPath;
	
	private Path previousPath;
	
	private PatternSelector patternSelector;

	public float patternInterval;
	
	private ObjectPool objectPool;
	
	// this is to keep track of objects that should be put to object pool when it goes away
	LinkedList<GameObject> usedObjects;
	
	private GameObject dummyChild;

	public bool switchAtRoadStartOnly = false;
	private bool shouldSwitchAtNextRoad = false;
	private bool paused = false;

	// level is not associated with path right now
	// for level 1 purpose only
	public bool onePathOnly = false;

	public static string NEXT_ROAD_KEY = "nextRoad";

	private List<GameObject> relivePointObjects;

	/// <summary>
	/// Milliseconds since reset; -1 means the first frame after reset.
	/// </summary>
	private int timestamp = -1;

	/// <summary>
	/// -1 after a non-coin, 0 for the first coin of a run, then one more per consecutive coin.
	/// </summary>
	private int generatingCoinCount = -1;

	private void SetupObservers() {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD);
	}

	void Awake() {
		objectPool = ObjectPool.DefaultObjectPool;
		usedObjects = new LinkedList<GameObject>();
		patternSelector = gameObject.GetComponent<PatternSelector>();
		selectNextOne = true;
		relivePointObjects = new List<GameObject>();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PAUSE_OBSTACLE_MANAGER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESUME_OBSTACLE_MANAGER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
		SetupObservers();
		dummyChild = new GameObject("dummy obstacle child");
	}

	void Cleanup() {
		foreach(GameObject obj in usedObjects) {
			// These are left out of the pool but still dropped from usedObjects.
			if(obj.name.StartsWith("road-xiang-start")) {
				continue;
			}
			objectPool.returnObjectToPool(obj);
		}
		usedObjects.Clear();
		relivePointObjects.Clear();
		zProportionOfPassedPatterns = 0;
		lastZProportion = -patternInterval/116f;
		selectNextOne = true;
		stretchedToNoRoad = false;
		current = 0;
		timestamp = -1;
		frontPoint = Vector3.zero;
		childIndices = null;
		currentPath = null;
		currentObstacleContainer = null;
	}
	
	public void OnResetObstacleManager() {
		Cleanup();
	}
	
	void Update(){	

		if(paused) {
			return;
		}
		// ignore one frame?
		// this was due to workaround of passing wrong frame speed?
		if(Player.sharedPlayer().justReturnedToRoad) {
			return;
		}
		removeObstacles();

		// Generates on the first frame and during the first 100 ms of every 500 ms, e.g. 1040 ->
		// 40 runs, 1250 -> 250 skips.
		if(timestamp == -1 || timestamp % 500 < 100) {
			if(IsStarted()) {
				generateMoreObstacles();
			}
		}
		timestamp += (int)(Time.deltaTime * 1000);

		// Runs after generation, so a newly selected pattern is only placed from a later frame.
		if(selectNextOne) {
			// this is for the case that we stop generating
			// in the next frame, still need to generate patterns
			// so use update() here, instead of in generateMoreObstacles()
			selectNextObstacleSet();
			selectNextOne = false;
		}
	}

	public bool IsStarted() {
		return currentObstacleContainer != null && currentPath != null;
	}
	
	/// <summary>
	/// True if any leaf, found by recursing through "composite" children, falls beyond the end of
	/// the path (zProportion &gt; 1).
	/// </summary>
	private bool checkStretchToNoRoad(Path path, Transform child) {
		bool result = false;
		if(child.tag == "composite") {
			for(int i = 0; i < child.childCount; i++) {
				bool temp = checkStretchToNoRoad(path, child.GetChild(i));
				if(temp) {
					return true;
				}
			}
		} else {
			// Container sits at the origin, so z is the distance along the pattern, e.g. z 30 /
			// roadLength 100 + 0.5 = 0.8.
			float zProportion = ((float)child.position.z)/path.roadLength + zProportionOfPassedPatterns;
			if(zProportion > 1) {
				return true;
			}

		}
		return result;
	}
	
	/// <summary>
	/// Places every leaf under child onto the path and returns the world position of the last one
	/// placed, or zero if it is past the path end.
	/// </summary>
	private Vector3 AdjustObstacles(Path path, Transform child) {
		Vector3 position = Vector3.zero;
		if(child.tag == "composite") {
			if(child.childCount == 0) {
				Debug.LogError("Childless game object is marked as composite!!!!! " + child.name);
			}
			for(int i = 0; i < child.childCount; i++) {
				position = AdjustObstacles(path, child.GetChild(i));
			}
		} else {
			float zProportion = ((float)child.position.z)/path.roadLength + zProportionOfPassedPatterns;
			if(zProportion > 1) {
				Debug.LogError("ERROR!!!!!!!!!!! zProprition " + zProportion + " child.position.z " + child.position.z + " " + child.gameObject.name);
				return Vector3.zero;
			}
			Path pathToUse = path;
			if(zProportion < 0) {
				Debug.LogWarning("found things of previous path!!! " + zProportion + " " + zProportionOfPassedPatterns + " " + child.name + " " + child.position + " previous path " + previousPath.transform.position);
				if(zProportion < -1) {
					Debug.LogError("ERROR!!!!!!!Found illegal object at zProprotion " + zProportion + "  " + child.name);
					return position;
				}
				// A proportion in [-1, 0) belongs to the previous path, e.g. -0.25 becomes 0.75 of
				// previousPath; below -1 nothing is placed.
				zProportion = 1 + zProportion;
				pathToUse = previousPath;
				if(previousPath == null) {
					Debug.LogError("Previous path is null!!");
				}
			}
			int length = pathToUse.GetPathLength();
			// With 11 elements and zProportion 0.37: 3.7 gives index0 3 and a blend of 0.7; only
			// zProportion 1 reaches the last element and is clamped to the final segment.
			int index0 = Mathf.FloorToInt((zProportion * (length - 1)));
			float portionBetweenTwoPositions;
			if(index0 == length - 1) {
				// special case for the last element
				// for some reason, GetPathLength returns a length that is 1 greater than its' array
				// I don't understand why
				index0 = index0 - 1;
				portionBetweenTwoPositions = 1;
			} else {
				portionBetweenTwoPositions = zProportion * (length - 1) - index0;
			}
			// offset one number to "near" side
			index0++;
			Vector3 position0 = pathToUse.GetPathElement(index0);
			Vector3 position1 = pathToUse.GetPathElement(index0 - 1);
			Quaternion rot;
			// Blends this segment's facing with the next one's; the last segment uses its own
			// only.
			if(index0 < length - 1) {
				Quaternion rot0 = Quaternion.LookRotation(position0 - position1, pathToUse.GetNormalElement(index0 * 2 - 1));
				Quaternion rot1 = Quaternion.LookRotation(pathToUse.GetPathElement(index0 + 1) - pathToUse.GetPathElement(index0), pathToUse.GetNormalElement((index0 + 1) * 2 - 1));
				rot = Quaternion.Lerp(rot0, rot1, portionBetweenTwoPositions);
			} else {
				rot = Quaternion.LookRotation(position0 - position1, pathToUse.GetNormalElement(index0 * 2 - 1));
			}
			// Keeps the child's rotation so it can be composed after the path rotation.
			dummyChild.transform.rotation = child.rotation;
			dummyChild.transform.localPosition = child.localPosition;
			dummyChild.transform.position = child.position;
			dummyChild.transform.localScale = child.localScale;
			Quaternion localrot = dummyChild.transform.localRotation;
			dummyChild.transform.rotation = rot;
			Vector3 point0 = Vector3.Lerp(position1, position0, portionBetweenTwoPositions);
			/////////////////////////
			// this section is magic
			// I cannot fully understand why it is doing for the x coordinate
			// but the results make perfect sense
			dummyChild.transform.position = point0 + dummyChild.transform.right * dummyChild.transform.position.x +
				dummyChild.transform.up * dummyChild.transform.position.y - dummyChild.transform.right * RoadFollower.roadWidth / pathToUse.roadWidthFactor;
			/////////////////////////
			dummyChild.transform.rotation = dummyChild.transform.rotation * localrot;
			position = dummyChild.transform.position;
			GameObject obj = activateGameObject(child.gameObject.name, dummyChild.transform, pathToUse, zProportion, child.transform);

			if(child.gameObject.name.Equals("Coin")) {
				if(generatingCoinCount == -1) {
					generatingCoinCount = 0;
				} else {
					generatingCoinCount++;
				}
			} else {
				generatingCoinCount = -1;
			}
			// lastZProportion is set only for placed leaves, not for skipped ones.
			lastZProportion = zProportion;
		}
		return position;
	}
	
	private void selectNextObstacleSet() {
		// previous path is used to connect the seam if necessary
		// it is null the first time
		if(previousPath == null) {
			// On the first selection, previousPath is the path the player is on.
			previousPath = Player.sharedPlayer().roadFollower.pathScript;
		}
		if(!onePathOnly) {
			currentObstacleContainer = patternSelector.getNextPatternObject();
		} else {
			Debug.Log("Player.sharedPlayer().levelManager.getLastLevel() " + Player.sharedPlayer().levelManager.getLastLevel());
			currentObstacleContainer = GameObject.Find(Player.sharedPlayer().levelManager.getLastLevel());
		}
		// Resetting to the origin keeps child z equal to distance along the pattern, as the
		// proportion maths needs.
		currentObstacleContainer.transform.position = Vector3.zero;
		currentObstacleContainer.GetComponent<ObstacleSorter>();
		childIndices = currentObstacleContainer.GetComponent<ObstacleSorter>().childIndices;
		current = 0;
	}

	/// <summary>
	/// The first call only sets currentPath; later calls queue nextPath, or switch at once if
	/// generation stalled at the end of the road.
	/// </summary>
	public void OnSwitchToNextRoadWithPath(Path newPath) {
		if(currentPath == null) {
			// if this is the first time this is called, we do not want to set curent
			currentPath = newPath;
			nextPath = null;

		} else {
			nextPath = newPath;
		}
		if(stretchedToNoRoad) {
			// this works for the rest of segments but not for the first one
			// cause, previous path is not set for the first segment
			if(nextPath == null) {
				Debug.LogError("should not happen");
			} else {
				previousPath = currentPath;
				currentPath = newPath;
				nextPath = null;
				if(!switchAtRoadStartOnly) {
					Debug.Log("zProp + " + zProportionOfPassedPatterns);
				} else {
					// an assumption here, we won't set switchAtRoadStartOnly to true, unless we are doing level 1
					// this can also work for the first segment
					if(current == 0) {
						zProportionOfPassedPatterns = 0;
					}
				}
				lastZProportion = 0;
			}
		}
		// Clears the stall so generateMoreObstacles resumes.
		stretchedToNoRoad = false;
	}


	public void OnSwitchToNextRoad(Notification notif) {
		Path nextPath = (Path)notif.data[NEXT_ROAD_KEY];
		OnSwitchToNextRoadWithPath(nextPath);
	}

	/// <summary>
	/// usedObjects is in placement order, so the scan stops at the first object not yet 40 units
	/// behind the player.
	/// </summary>
	private void removeObstacles() {
		while(usedObjects.Count > 0) {
			GameObject firstObj = usedObjects.First.Value;
			if(Player.sharedPlayer().transform.parent.InverseTransformPoint(firstObj.transform.position).z < -40) {
				objectPool.returnObjectToPool(firstObj);
				usedObjects.RemoveFirst();
				if(firstObj.tag.Equals("RelivePoint")) {
					relivePointObjects.Remove(firstObj);
				}
			} else {
				break;
			}
		}
	}

	/// <summary>
	/// Nearest revive point strictly ahead of the player in the player's parent space; null if
	/// none.
	/// </summary>
	public GameObject GetNearliestRelivePoint() {
		Vector3 min = new Vector3(0, 0, int.MaxValue);
		GameObject minObj = null;
		foreach(GameObject o in relivePointObjects) {
			Vector3 d = Player.sharedPlayer().transform.parent.InverseTransformPoint(o.transform.position);
			if(d.z < min.z && d.z > 0) {
				min = d;
				minObj = o;
			}
		}
		return minObj;
	}
	
	private void generateMoreObstacles() {
		if(current == childIndices.Length) {
			return;
		}
		if(stretchedToNoRoad) {
			return;
		}
		Vector3 posInPlayerCord = Player.sharedPlayer().transform.parent.InverseTransformPoint(frontPoint);
		// magic number 400
		// distance of visibility ahead of player
		// this means we will generate things within 400m of player's current position
		// to make the situation worse, we generating things when _frontPoint_ is larger than that
		// so there will be a 400m gap for the generated things
		// because _frontPoint_ is not 0 when we reset
		// when we restart the player, the last frontPoint is still beyond the 400m line
		if(current > 0 && posInPlayerCord.z > frontlineDist) {
			return;
		}
		int initCurrent = current;
		while(current < childIndices.Length) {
			Transform oneChildTransform = currentObstacleContainer.transform.GetChild(childIndices[current]); 
			bool checktest =  checkStretchToNoRoad(currentPath, oneChildTransform);
			if(checktest) {
				// this means nothing is generated this time and we haven't reached the end of the currentPath
				// this happens cuz we did adjustment last time
				// therefore, we need to acctually switch to next path
				if(nextPath == null) {
					// we are running out of nextPath at the end of road
					// this is the last road - 
					// - and also the only road if switch to next where will be called
					// it'll be called if mesh generator has run to the end
					stretchedToNoRoad = true;
					if(current > 0) {
						if(switchAtRoadStartOnly) {
							// we don't want to change zProportionOfPassedPatterns if new patterns is not started
							zProportionOfPassedPatterns--;
						} else {
							// Sets the offset so the previous child maps to lastZProportion - 1,
							// keeping spacing across the seam.
							zProportionOfPassedPatterns = lastZProportion - currentObstacleContainer.transform.GetChild(childIndices[current - 1]).localPosition.z/currentPath.roadLength - 1;
						}
					} else {
						// E.g. lastZProportion 0.9 + interval 20 / roadLength 100 - 1 = 0.1 on the
						// next path.
						zProportionOfPassedPatterns = lastZProportion + patternInterval/currentPath.roadLength - 1;
					}
					break;
				}
				previousPath = currentPath;
				currentPath = nextPath;
				nextPath = null;
				// Offset becomes p - 1, e.g. 0.6 -> -0.4, so a child at 1.2 on the old path lands
				// at 0.2 on the new one.
				zProportionOfPassedPatterns = -(1 - zProportionOfPassedPatterns);
				lastZProportion = 0;
				bool stretchNexttest = checkStretchToNoRoad(currentPath, oneChildTransform);
				if(stretchNexttest) {
					Debug.LogError("still stretched!!! " + currentPath.gameObject.transform.parent.transform.position);
					 
					stretchedToNoRoad = true;
					break;
				} else {
					// SkipToNextPattern takes effect here only, at a path switch during
					// generation.
					if(shouldSwitchAtNextRoad) {
						Debug.LogError("should run here!!!");
						shouldSwitchAtNextRoad = false;
						selectNextOne = true;
						zProportionOfPassedPatterns = 0;
						lastZProportion = 0;
					}
				}
			}
			frontPoint = AdjustObstacles(currentPath, oneChildTransform);
			current++;
			// Stops once the front is more than 400 from the player.
			if(Vector3.Distance(frontPoint, Player.sharedPlayer().transform.position) > frontlineDist) {
				break;
			}
		}
		if(current == childIndices.Length) {
			if(onePathOnly) {
				gameObject.SetActive(false);
			}
			if(switchAtRoadStartOnly) {
				if(nextPath == null) {
					stretchedToNoRoad = true;
				} else {
					previousPath = currentPath;
					currentPath = nextPath;
					nextPath = null;
					zProportionOfPassedPatterns = 0;
					lastZProportion = 0;
				}
			} else {
				// The next pattern starts patternInterval after the last leaf, e.g. 0.7 + 10 / 100
				// = 0.8.
				zProportionOfPassedPatterns = lastZProportion + patternInterval/currentPath.roadLength;
			}
			selectNextOne = true;
		}
	}

	public void SkipToNextPattern() {
		shouldSwitchAtNextRoad = true;
	}
	
	/// <summary>
	/// Takes a pooled object, records it for removal, and gives path-aware kinds their born
	/// position; Respawn may lack PathAwareObject.
	/// </summary>
	private GameObject activateGameObject(string gameObjectName, Transform gameObjectTransform, Path bornPath, float zProportion, Transform localTransform) {
		GameObject gameObject = objectPool.GetObjectFromPool(gameObjectName, gameObjectTransform, localTransform);
		usedObjects.AddLast(gameObject);
		
		gameObject.transform.position = gameObjectTransform.position;
		gameObject.transform.rotation = gameObjectTransform.rotation;
		gameObject.transform.localScale = gameObjectTransform.localScale;
		// keep track of all objects currently on road
		
		if(gameObject.tag.Equals("PathAware") || gameObject.tag.Equals("Respawn") || gameObject.tag.Equals("RelivePoint")) {
			PathAwareObject pathAware = gameObject.GetComponent<PathAwareObject>();
			if(pathAware != null) {
				pathAware.setBornPosition(bornPath, zProportion, localTransform.localPosition);
				if(gameObject.tag.Equals("RelivePoint")) {
					relivePointObjects.Add(gameObject);
				}
			} else if(!gameObject.tag.Equals("Respawn")) {
				Debug.LogError("should have PathAwareObject script");
			}
		}


		return gameObject;
	}

	private void OnPauseObstacleManager() {
		paused = true;
	}

	private void OnResumeObstacleManager() {
		paused = false;
	}
}
