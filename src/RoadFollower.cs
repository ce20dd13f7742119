/*
 * Moves its parent object along a chain of Path waypoint polylines, one straight segment at a
 * time, timing each segment by its length divided by speed. OnTriggerEnter starts movement on a
 * path, or queues the next one in nextPathScript, when road triggers are touched. UpdatePosition
 * adds frame time, steps the waypoint index, takes over the queued path when the current one ends,
 * then places and rotates the parent with a sideways lane offset. It also returns finished roads
 * to the object pool once the player is more than 10 units from their end. CreateSkipCoin walks
 * the road separately on its own simulate fields to lay coins along projected jump arcs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class RoadFollower : MonoBehaviour {

	/// <summary>
	/// The path being traversed; the parent sits on its segment from waypoint index-1 to waypoint
	/// index.
	/// </summary>
	public Path pathScript;
	
	/// <summary>
	/// Path queued by OnTriggerEnter and taken over when pathScript runs out; null means nothing is
	/// queued.
	/// </summary>
	private Path nextPathScript;
	
	private Path simulateNextPathScript;
	
	/// <summary>
	/// Sideways lane offset from the path centreline; UpdatePosition divides it by
	/// currentRoadWidthFactor, while getPositionByProportion and CreateSkipCoin use it unscaled.
	/// </summary>
	public static float roadWidth = 3.5f;

	private RoadManager roadManager;
	
	/// <summary>
	/// Fallback when the current path ends with nothing queued, and the path the coin simulation
	/// moves onto after its current one.
	/// </summary>
	public Path pathAhead;

	public float speed;
	
	public float speedBackup;
	
	public bool reverse;
	
	public GameObject skybox;
	
	/// <summary>
	/// Read only by the reverse RoadTriggerEnd case to choose the starting waypoint.
	/// </summary>
	public float proportion;
	
	public int positionX;
	
	public int positionY;

	private float currentRoadWidthFactor;

	/// <summary>
	/// End waypoint of the current segment; -1 means not on any path yet, and UpdatePosition then
	/// skips all movement.
	/// </summary>
	private int index = -1;
	
	/// <summary>
	/// The path that was current when the last RoadTrigger was handled, used to spot repeated
	/// triggers.
	/// </summary>
	private Path lastPath;
	
	public bool blackWhiteMode;
	
	public bool adjustHeightUp, adjustHeightDown;

	private bool willAdjustHeight;

	/// <summary>
	/// Lets the first update after Reset move even while the player is dead, paused or stopped.
	/// </summary>
	bool initialUpdate;
	/// <summary>
	/// Set when a forward path ends with nothing to follow; the parent then just drifts straight
	/// forward at speed.
	/// </summary>
	bool sleepWalking;
	
	/// <summary>
	/// Finished paths in the order they were completed; the head is returned to the pool first.
	/// </summary>
	private LinkedList<Path> pastPaths = new LinkedList<Path> ();
	
	public Path GetNextPathScript () {
		return nextPathScript;
	}
	
	/// <summary>
	/// Puts the follower back in its unstarted state (index -1); duration and turningProgress are
	/// left as they are.
	/// </summary>
	public void Reset () {
		pathScript = null;
		nextPathScript = null;
		index = -1;
		lastPath = null;
		pastPaths.Clear ();
		initialUpdate = true;
		time = 0.04298052936792374;
	}
	
	public int getCurrentIndex () {
		return index;
	}

	public double getTime () {
		return time;
	}

	public double getDuration () {
		return duration;
	}

	/// <summary>
	/// -1 means not on a turning path; otherwise the fraction of the turning path covered.
	/// </summary>
	public float getTurningProgress () {
		return turningProgress;
	}

	/// <summary>
	///	 for double curved path turning 
	/// </summary>
	public void setTurningPorgress(float _p){
		turningProgress =  _p;
	}

	IList<GameObject> roadToDelete;

	/// <summary>
	/// Collects the root object of every known road, resets the follower at once, and returns the
	/// roads to the pool one second later. pathScript must be set, since its root is always added.
	/// </summary>
	public void deleteAllRoads () {
		roadToDelete = new List<GameObject>();
		foreach (Path p in pastPaths)
			roadToDelete.Add(p.transform.parent.gameObject);
		roadToDelete.Add(pathScript.transform.parent.gameObject);
		if (nextPathScript != null)
			roadToDelete.Add (nextPathScript.transform.parent.gameObject);
		if (pathAhead != null)
			roadToDelete.Add (pathAhead.transform.parent.gameObject);
		Reset ();
		StartCoroutine (deleteAllRoadsWithDelay ());
	}

	IEnumerator deleteAllRoadsWithDelay () {
		yield return new WaitForSeconds(1f);
		foreach (GameObject road in roadToDelete) {
			ObjectPool.DefaultObjectPool.returnObjectToPool (road);
		}
		roadToDelete.Clear ();
	}

	/// <summary>
	/// Replaces the current path and clears the queue; index and timing are kept, so callers set
	/// them separately.
	/// </summary>
	public void setPath (Path newPath) {
		pathScript = newPath;
		nextPathScript = null;
		currentRoadWidthFactor = newPath.roadWidthFactor;
	}
	
	public FollowCamera followCamera;

	private TurningCamera turningCamera;

	// Use this for initialization
	void Awake () {
		GameObject firstRoad = transform.parent.GetChild (0).gameObject;
		currentRoadWidthFactor = 1f;
		roadManager = GetComponent<RoadManager> ();
		followCamera = GetComponent<FollowCamera>();
		turningCamera = GetComponent<TurningCamera> ();
		// Reset runs before speedBackup copies the speed set in the inspector.
		Reset ();
		speedBackup = speed;
	}
	
	/// <summary>
	/// Set when moving onto a side path; once back on a straight path with finished roads pending,
	/// UpdatePosition schedules deletion of the left split road.
	/// </summary>
	private bool justSplitted;

	/// <summary>
	/// keep camera at same place when switch to the parent in the game scene
	/// </summary>
	public void switchParentPositionToSide () {
		// Moves the parent sideways by the player's local x and sets that x to zero, so the player
		// keeps its world position. Example: local x 2 shifts the parent 2 units along its right,
		// and CameraPositionX drops by 2 so the camera stays put. If a left-right tween is still
		// running, it is completed and the camera offset is zeroed instead.
		justSplitted = true;
		Vector3 previousCameraPosition = Camera.main.transform.position;
		Player pl = Player.sharedPlayer ();
		if ( pl.leftRightDuration != -1) {
			pl.completeLeftRightMovement();
			pl.completeCamLeftRightMovement();
			pl.CameraPositionX = 0;
			pl.isAutoTurning = false;
			Debug.LogError("still tweening");
		} else {
			pl.CameraPositionX += -pl.transform.localPosition.x;
		}
		transform.parent.position += pl.transform.localPosition.x*transform.parent.right;
		pl.transform.localPosition = new Vector3(0, pl.transform.localPosition.y, pl.transform.localPosition.z);
	}

	
	public float getZProportionByPosition(Vector3 position) {
		int i = 0;
		float minDistance = 1000000000f;
		for (int index = 0; index < pathScript.GetPathLength () - 1; index++) {
			float distance = Vector3.Distance(pathScript.GetPathElement(index), position);
			if (distance < minDistance) {
				distance = minDistance;
				i = index;
			}
		}
		
		RoadFollowerStatus rfs = new RoadFollowerStatus();
		if (i == 0 || Vector3.Distance(pathScript.GetPathElement(index - 1), position) > Vector3.Distance(pathScript.GetPathElement(index + 1), position)) {
			rfs.singleProportion = Vector3.Distance(pathScript.GetPathElement(index), position) /Vector3.Distance(pathScript.GetPathElement(index + 1), pathScript.GetPathElement(index));
			rfs.index = i + 1;
		}
		
		return 0;
	}

	/// <summary>
	/// Fraction of the whole path covered: (index - 1 + duration/time) / (length - 1). Example: 11
	/// waypoints, index 3, half the segment done gives 2.5/10 = 0.25. Returns -1 with no path or
	/// when reversing.
	/// </summary>
	public float getCurrentProportion () {
		if (pathScript == null) { 
			return -1;
		}
		
		if (reverse) {
			Debug.Log("!!!!!!!!!!!!!!!Should Not Be Here!!!!!!!!!!!!)");
			return -1;
		}

		return (float)((index + duration / time - 1)/(pathScript.GetPathLength() - 1));
	}
	
	/// <summary>
	/// Inverse of getCurrentProportion. Example: 11 waypoints and 0.25 give floor(2.5) = 2 with 0.5
	/// left over, so index becomes 3; StartNextSection times segment 2-3, then duration is set to
	/// half of it.
	/// </summary>
	public void setCurrentProportion (float zProportion) {
		sleepWalking = false;
		index = Mathf.FloorToInt (zProportion * (pathScript.GetPathLength () - 1));
		float singleProportion;

		// A proportion of exactly 1 would land on the last waypoint with no segment after it, so
		// it is kept as the end of the final segment instead.
		if (index == pathScript.GetPathLength () - 1) {
			index = index - 1;
			singleProportion = 1; 
		} else {
			singleProportion = zProportion * (pathScript.GetPathLength () - 1) - index;
		}
		
		index = index + 1;
		
		StartNextSection ();
		
		duration = time * singleProportion;
	}
	
	/// <summary>
	/// Uses the same interpolation and lane offset as UpdatePosition, taking the parent's current
	/// right vector.
	/// </summary>
	public Vector3 getCurrentWaypointPosition () {
		float singleProportion = (float)(duration / time);
		
		Vector3 realPosition = Vector3.Lerp (pathScript.GetPathElement (index - 1), pathScript.GetPathElement (index),
		                                     singleProportion);

		realPosition = realPosition + (roadWidth / currentRoadWidthFactor )* -transform.parent.right * (!reverse ? 1 : -1);
		
		return realPosition; 
	}

	/// <summary>
	/// Static version of the proportion mapping for any path. The offset is roadWidth along the
	/// path root's right vector, with no width factor and no reverse flip.
	/// </summary>
	public static PositionAndRotation getPositionByProportion(Path path, float proportion) {
		PositionAndRotation positionInformationResult = new PositionAndRotation ();
		int index = Mathf.FloorToInt (proportion * (path.GetPathLength () - 1));
		float singleProportion;
		if (index == path.GetPathLength () - 1) {
			index = index - 1;
			singleProportion = 1; 
		} else {
			singleProportion = proportion * (path.GetPathLength () - 1) - index;
		}
		
		index = index + 1;
		
		Vector3 realPosition = Vector3.Lerp (path.GetPathElement (index - 1), path.GetPathElement (index),
		                                     singleProportion);
		realPosition = realPosition + roadWidth * path.transform.parent.right;
		positionInformationResult.position = realPosition;
		Quaternion targetRotation;
		if (index < path.GetPathLength () - 1) {
			// Blends the facing of this segment with the next one as singleProportion rises, so
			// turns at waypoints are smooth; the normal of waypoint i is read at position 2*i-1.
			targetRotation = Quaternion.Lerp(Quaternion.LookRotation(path.GetPathElement(index) - path.GetPathElement(index - 1), path.GetNormalElement(index * 2 - 1)), 
			                                 Quaternion.LookRotation(path.GetPathElement(index + 1) - path.GetPathElement(index), path.GetNormalElement((index + 1) * 2 - 1)), singleProportion);
		} else {
			targetRotation = Quaternion.LookRotation (path.GetPathElement (index) - path.GetPathElement (index - 1), path.GetNormalElement (index * 2 - 1));
		}
		
		positionInformationResult.rotation = targetRotation;
		return positionInformationResult;
	}
	
	/// <summary>
	/// Advances the follower by one frame; it needs to be called each frame.
	/// </summary>
	public void UpdatePosition () {
		if (sleepWalking) {
			transform.parent.transform.position += transform.parent.transform.forward*speed*Player.dt;
			return;
		}
		if (index != -1) {
			Player pl = Player.sharedPlayer();
			if (!initialUpdate) {
				if (!pl.alive || pl.isPause || pl.isStop) {
					return;
				}
			}
			
			if (initialUpdate) {
				initialUpdate = false;
			}
			
			float dt = Player.dt;
			if (pl.isFixedDt()) {
				dt = Player.fixedDt;
			}

			// duration is the time spent in the current segment; divided by the segment's total
			// time it gives the fraction covered.
			duration = duration + dt;
			
			float singleProportion = (float)(duration / time);
			
			bool roadChanged = false;
			// Loops so that one long frame can cross several waypoints. Example: time 0.1 and
			// duration 0.25 leave 0.15 for the next segment. StartNextSection zeroes duration, so
			// the leftover is put back after it.
			while (singleProportion >= 1) {
				
				double ensureDuration = duration - time;
				
				if (!reverse) {
					index = index + 1;
				} else {
					index = index - 1;
				}
				
				// A forward path ends when index passes the last waypoint; a reverse path ends on
				// reaching waypoint 0.
				if ((!reverse && index >= pathScript.GetPathLength ()) || (reverse && index == 0)) {
					
					// Roads under a "road-sea-start" root never enter pastPaths, so this cleanup
					// never returns them to the pool.
					if (!reverse && !pathScript.transform.parent.gameObject.name.Equals("road-sea-start")) {
						Debug.Log("add to past paths " + pathScript.name);
						pastPaths.AddLast(pathScript);
						
						
						// delete start section if accessed
						
						if (pathScript == RoadCretor.leftStartSection) {
							ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.rightStartSection.transform.parent.gameObject);
							RoadCretor.leftStartSection = null;
							RoadCretor.rightStartSection = null;
						} else if (pathScript == RoadCretor.rightStartSection) {
							ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.leftStartSection.transform.parent.gameObject);
							RoadCretor.leftStartSection = null;
							RoadCretor.rightStartSection = null;
						}
					} 
					
					if (turningProgress != -1f) {
						turningProgress = -1f;
						NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_FINISH_ON_TURNING_PATH);
					}
					
					pathScript = nextPathScript;
					nextPathScript = null;

					
					roadChanged = true;
					
					// When reversing, running out of path with nothing queued stops the follower
					// at index -1.
					if (reverse && pathScript == null) {
						index = -1;
						return;
					}
					
					// When moving forward with nothing queued, a split side path ahead is forced
					// in by calling OnTriggerEnter with its RoadTrigger, which should fill
					// nextPathScript.
					if (pathScript == null) {
						if (pathAhead.isLeft || pathAhead.isRight) {
							Debug.LogError ("road split force switch!!!");
							OnTriggerEnter (pathAhead.transform.parent.FindChild ("RoadTrigger").GetComponent<BoxCollider> ());
							pathScript = nextPathScript;
							nextPathScript = null;
						} else {
							sleepWalking = true;
							return;
						}
					}
					
					// A new forward path starts on segment 0-1; a reverse path starts on its last
					// segment, from the final waypoint.
					if (!reverse) {
						index = 1;
						if (pathScript.isLeft || pathScript.isRight) {
							// Entering a side path recentres the parent, locks left-right input,
							// starts turningProgress at 0 and resets the camera sway flags.
							switchParentPositionToSide();
							pl.setFreezeLeftRight(true);
							pl.leftRightStatus = LeftRightStatus.MIDDLE;
							turningProgress = 0;
							NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_START_ON_TURNING_PATH);
							turningCamera.hasSwayedCamera = false;
							turningCamera.hasEndSwayCamera = false;
						} else {
							pl.setFreezeLeftRight(pathScript.freezeLeftRight);
						}
					} else {
						index = pathScript.GetPathLength () - 1;
					}
					
					currentRoadWidthFactor = pathScript.roadWidthFactor;
				}
				
				StartNextSection ();
				
				duration = ensureDuration;
				
				singleProportion = (float)(duration / time);
				
			}

			if (turningProgress != -1f) {
				// Example: 20 waypoints, index 6 at the segment start gives 0.3, above the 0.28
				// sway threshold. Because of the else-if, the end sway is checked only while the
				// first test fails.
				turningProgress = ((float) index + singleProportion) * 1f / pathScript.GetPathLength ();
				if (turningProgress > 0.28f && !turningCamera.hasSwayedCamera) {
					if (pathScript.isLeft) {
						turningCamera.StartTurnCamera (-10, -3f, -2.5f, 1.5f);
					}
				} else if (turningProgress > 0.6f && !turningCamera.hasEndSwayCamera) {
					turningCamera.EndTurnCamera(1.5f);
				}
			}

			Quaternion targetRotation;

			// Reverse mirrors the forward case: it interpolates from index toward index-1 and
			// blends toward segment index-2 to index-1.
			if (!reverse) {
				transform.parent.transform.position = Vector3.Lerp (pathScript.GetPathElement (index - 1), pathScript.GetPathElement (index),
				                                                    singleProportion);
				if (index < pathScript.GetPathLength () - 1) {
					targetRotation = Quaternion.Lerp(Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1), pathScript.GetNormalElement(index * 2 - 1)), 
					                                 Quaternion.LookRotation(pathScript.GetPathElement(index + 1) - pathScript.GetPathElement(index), pathScript.GetNormalElement((index + 1) * 2 - 1)), singleProportion);
				} else {
					targetRotation = Quaternion.LookRotation (pathScript.GetPathElement (index) - pathScript.GetPathElement (index - 1), pathScript.GetNormalElement (index * 2 - 1));
				}
			} else {
				transform.parent.transform.position = Vector3.Lerp (pathScript.GetPathElement (index), pathScript.GetPathElement (index - 1),
				                                                    singleProportion);
				if (index > 1) {
					targetRotation = Quaternion.Lerp(Quaternion.LookRotation(pathScript.GetPathElement(index - 1) - pathScript.GetPathElement(index), pathScript.GetNormalElement(index * 2 - 1)), 
					                                 Quaternion.LookRotation(pathScript.GetPathElement(index - 2) - pathScript.GetPathElement(index - 1), pathScript.GetNormalElement((index - 1) * 2 - 1)), singleProportion);
				} else {
					targetRotation = Quaternion.LookRotation (pathScript.GetPathElement (index - 1) - pathScript.GetPathElement (index), pathScript.GetNormalElement (index * 2 - 1));
				}
			}
			

					transform.parent.rotation = targetRotation;

			Vector3 positionBeforeMove = transform.parent.position;
			
			// Example: roadWidth 3.5 with factor 2 gives a 1.75 unit offset. Reverse flips the
			// sign, but its right vector is also flipped, so the offset lands on the same world
			// side.
			transform.parent.position = transform.parent.position + (roadWidth / currentRoadWidthFactor )* -transform.parent.right * (!reverse ? 1 : -1);
			// A road change onto a path with non-zero height requests a height change; the public
			// flags can also be set from outside and are consumed once here.
			if ((roadChanged) && pathScript.height > 0) {
				adjustHeightUp = true;
			} else if((roadChanged) && pathScript.height < 0) {
				adjustHeightDown = true;
			}

			if (adjustHeightUp) {
				adjustHeightUp = false;
				Player.sharedPlayer().AdjustHeightUp();
			}
			
			if (adjustHeightDown) {
				adjustHeightDown = false;
				Player.sharedPlayer().AdjustHeightDown();
			}

			if (needPutPlayerOnRight) {
				needPutPlayerOnRight = false;
				pl.putOnRight();
				HOTween.To(pl, pl.leftRightSpeed, "CameraPositionX", Player.WIDTH_RIGHT * pl.cameraLeftRightRatio, false, EaseType.EaseOutQuint, pl.cameraLeftRightDelay);
				pl.CameraPositionX += Player.WIDTH_RIGHT;
			}
			
			if (needPutPlayerOnLeft) {
				needPutPlayerOnLeft = false;
				pl.putOnLeft();
				pl.CameraPositionX += Player.WIDTH_LEFT;
			}

		}
		
		// Runs even when index is -1. Finished roads are freed only in order: the loop stops at
		// the first one still within 10 units of the player.
		if (pastPaths.Count > 0) {
			
			Path pastFirstPath = pastPaths.First.Value;
			
			while (true) {
				
				if (Vector3.Distance(pastFirstPath.GetPathElement(pastFirstPath.GetPathLength () - 1), Player.sharedPlayer().transform.position) > 10) {
					
					// Removing a split road posts a notification for the left or right split
					// before pooling it.
					if (pastFirstPath.transform.parent.name.Equals("road-split")) {
						NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_LEFT);
					} else if (pastFirstPath.transform.parent.name.Equals("road-split-right")) {
						NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_RIGHT);
					}
					ObjectPool.DefaultObjectPool.returnObjectToPool(pastFirstPath.transform.parent.gameObject);
					
					pastPaths.Remove(pastFirstPath);
					if (pastPaths.Count == 0) {
						break;
					}
					pastFirstPath = pastPaths.First.Value;
				} else {
					break;
				}
			}
			
			if (justSplitted && (!pathScript.isRight && !pathScript.isLeft)) {
				justSplitted = false;
				StartCoroutine(deleteSplitLeft());
			}
			
		}
		
	}
	
	/// <summary>
	/// Waits half a second, then pools and forgets the road manager's left split road.
	/// </summary>
	IEnumerator deleteSplitLeft () {
		yield return new WaitForSeconds(0.5f);
		ObjectPool.DefaultObjectPool.returnObjectToPool (roadManager.splitLeft.transform.parent.gameObject);
		roadManager.splitLeft = null;
	}
	
	/// <summary>
	/// Three cases. The "Momo" parent handles RoadTrigger in either direction, and RoadTriggerEnd
	/// only while reversing; any other follower handles RoadTrigger only when moving forward. In
	/// each case the new Path is the first one under the trigger's parent.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "RoadTrigger" && transform.parent.name == "Momo") {
			


			Path newPathScript = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path> ()[0];

			// A repeat of the current, queued or last path is ignored only while the player is
			// below the sea; otherwise it is processed again.
			if (newPathScript.Equals(pathScript) || newPathScript.Equals(nextPathScript) || newPathScript.Equals (lastPath)) {
				if (Player.sharedPlayer().isBelowSea()) {
					return;
				}
			}

			lastPath = pathScript;
			pathScript = newPathScript;
			
			// More road is generated every time a new RoadTrigger is handled, even when the path
			// is only queued.
			roadManager.GenerateNextRoads (newPathScript);
			
			// If nothing is running yet, movement starts on the new path at segment 0-1, and
			// trigger followers jump to its midpoint. Otherwise the new path is queued and the
			// current one restored.
			if (index == -1) {
				currentRoadWidthFactor = pathScript.roadWidthFactor;
				index = 1;
				StartNextSection ();
				if (name.StartsWith ("RoadFollowerTrigger")) {
					setCurrentProportion (0.5f);
				}
			} else {
				nextPathScript = pathScript;
				pathScript = lastPath;
			}
			
		} else if (other.gameObject.name == "RoadTriggerEnd" && reverse) {
			
			Debug.Log ("enter trigger end " + transform.parent.name + " " + transform.position);
			
			Path lastPathScript = pathScript;
			pathScript = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path> () [0];

			
			
			if (index == -1) {
				Debug.Log ("set index");
				// Example: proportion 0.5 on an 11-waypoint path gives index 5.
				index = (int)(proportion * (pathScript.GetPathLength () - 1));
				StartNextSection();
			} else {
				nextPathScript = pathScript;
				pathScript = lastPathScript;
			}
			
		} else if (!reverse && other.gameObject.name == "RoadTrigger" && transform.parent.name != "Momo") {
			
			Path lastPathScript = pathScript;
			pathScript = other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path> () [0];
			
			if (index == -1) {
				index = 1;
				StartNextSection ();
				
			} else {
				nextPathScript = pathScript;
				pathScript = lastPathScript;
			}
		}
		
		
	}

	/// <summary>
	/// Seconds needed for the current segment at the current speed.
	/// </summary>
	double time = 0;

	double duration = 0;
	
	float turningProgress = -1;

	float getScaledSpeed () {
		return speed;
	}
	
	/// <summary>
	/// Times the segment ending at index: length / speed, for example 5 units at speed 10 gives 0.5
	/// s. A speed of 0 or less gives 1000 s, so movement all but stops. duration is zeroed, and
	/// callers restore any leftover.
	/// </summary>
	public void StartNextSection () {
		duration = 0;
		if(pathScript == null) {
			Debug.Log("pathscript is null");
		}
		
		float singlePathDistance = Vector3.Distance (pathScript.GetPathElement (index - 1), pathScript.GetPathElement (index));
		
		if (getScaledSpeed() > 0) {
			time = singlePathDistance / getScaledSpeed();
		} else {
			time = 1000;
		}
	}

	/**
	 * Simulate functions. These are used for generating coin skips
	 */
	 private double simulateDuration = 0;
	
	private Vector3 simulateDirection;
	
	private double simulateTime;
	
	private Vector3[] simulateWaypoints;
	
	private Vector3[] simulateNormals;
	
	private int simulateIndex;
	
	private Path simulatePathScript;
	
	private Path savePathScript;
	
	private int saveIndex;
	
	/// <summary>
	/// -1 means no segment has been measured yet.
	/// </summary>
	private float cachedPathSingleSectionLength = -1;
	
	private bool needPutPlayerOnLeft, needPutPlayerOnRight;

	/// <summary>
	/// Measures a segment only the first time; every later simulated segment reuses that first
	/// length.
	/// </summary>
	private void SimulateStartNextSection () {
		simulateDuration = 0;
		if (cachedPathSingleSectionLength == -1) {
			cachedPathSingleSectionLength = Vector3.Distance (simulatePathScript.GetPathElement (simulateIndex - 1), simulatePathScript.GetPathElement (simulateIndex));
		}
		simulateTime = cachedPathSingleSectionLength  / getScaledSpeed();
	}

	/// <summary>
	/// Replays movement in fixedDt steps from lastResult's path, index and timing, while tracking a
	/// vertical arc. The arc starts at flyPath[skipIndex] speed and gains gravity each step. A coin
	/// is placed every 10 units of forward travel while airborne, and one on each landing. After
	/// sectionCount landings it returns the walk state, so the next call can continue from it.
	/// flyPath needs at least skipIndex + sectionCount entries.
	/// </summary>
	public CoinSkipGenerationResult CreateSkipCoin (CoinSkipGenerationResult lastResult, int sectionCount, int[] flyPath, int skipIndex) {
		CoinSkipGenerationResult result = new CoinSkipGenerationResult ();
		int createdCoin = 0;
		
		float flyHeight = 10.0f;

		float minDistance = 0;
		simulateDuration = lastResult.duration;
		Debug.Log ("start sim duration " + simulateDuration);
		simulateTime = lastResult.time;
		simulatePathScript = lastResult.path;
		float singleProportion;
		Player pl = Player.sharedPlayer ();

		Vector3 coinPosition;

		float seaOffset = Player.seaHeight;
		
		simulateIndex = lastResult.index;
		
		if (simulateIndex == -1) {
			simulateIndex = 1;
		}

		int calculateLimit = 0;
		
		float verticalSpeed = (float)flyPath [skipIndex];
		
		float verticalDistance;
		
		float g = pl.gravity;
		while (true) {
			calculateLimit ++;
			
			// The walk gives up and returns null after 1000 steps, and coins already placed stay
			// in the scene.
			if (calculateLimit >= 1000) {
				Debug.LogError ("Error !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				return null;
			}
			
			simulateDuration += Player.fixedDt;

			singleProportion = (float) (simulateDuration / simulateTime);

			while (singleProportion >= 1) {

				double ensureDuration = simulateDuration - simulateTime; 

				simulateIndex = simulateIndex + 1;

				// At the end of the simulated path it moves onto pathAhead, so the simulation can
				// look only one path ahead.
				if (simulateIndex >= simulatePathScript.GetPathLength ()) {
					simulatePathScript = pathAhead;
					simulateIndex = 1;
				}
				
				SimulateStartNextSection ();
				
				simulateDuration = ensureDuration;

				singleProportion = (float)(simulateDuration / simulateTime); 
				
			}

			verticalSpeed += g*Player.fixedDt;
			verticalDistance = verticalSpeed*Player.fixedDt;
			// seaOffset is the simulated height, starting at sea level; it rises while
			// verticalSpeed is positive and falls once gravity reverses it.
			seaOffset += verticalDistance;
			
			coinPosition = Vector3.Lerp (simulatePathScript.GetPathElement (simulateIndex - 1), simulatePathScript.GetPathElement (simulateIndex),
			                             singleProportion);

			Vector3 currentNormal;
			Vector3 direction;
			if (simulateIndex < simulatePathScript.GetPathLength () - 1) {
				currentNormal = Vector3.Lerp(simulatePathScript.GetNormalElement(simulateIndex * 2 - 1), simulatePathScript.GetNormalElement((simulateIndex + 1) * 2 - 1), 
				                                    singleProportion);
				direction = Vector3.Lerp(simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1), simulatePathScript.GetPathElement(simulateIndex + 1) - simulatePathScript.GetPathElement(simulateIndex), singleProportion);
			} else {
				currentNormal = simulatePathScript.GetNormalElement(simulateIndex * 2 - 1);
				direction = simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1);
			}
			
			// The cross product of travel direction and normal gives the side axis, so coins share
			// the unscaled lane offset of getPositionByProportion.
			Vector3 sideDirection = Vector3.Cross(direction, currentNormal).normalized;
			Vector3 reverseSideDirection = -sideDirection;
			
			
			coinPosition += roadWidth * sideDirection;
			
			coinPosition += currentNormal * seaOffset; 
			
			// A landing coin is placed when the arc is falling and within 1 unit above sea level.
			// Only these landings count toward sectionCount.
			if (seaOffset < Player.seaHeight + 1 && verticalSpeed < 0) { // player is below sea, should put this coin here
				
				coinPosition = Vector3.Lerp (simulatePathScript.GetPathElement (simulateIndex - 1), simulatePathScript.GetPathElement (simulateIndex),
				                             singleProportion);
				
				if (simulateIndex < simulatePathScript.GetPathLength () - 1) {
					currentNormal = Vector3.Lerp(simulatePathScript.GetNormalElement(simulateIndex * 2 - 1), simulatePathScript.GetNormalElement((simulateIndex + 1) * 2 - 1), 
					                                    singleProportion);
					direction = Vector3.Lerp(simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1), simulatePathScript.GetPathElement(simulateIndex + 1) - simulatePathScript.GetPathElement(simulateIndex), singleProportion);
				} else {
					currentNormal = simulatePathScript.GetNormalElement(simulateIndex * 2 - 1);
					direction = simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1);
				}
				
				sideDirection = Vector3.Cross(direction, currentNormal).normalized;
				reverseSideDirection = -sideDirection;
				
				
				coinPosition += roadWidth * sideDirection;
				
				coinPosition += currentNormal * seaOffset; 
				
				minDistance = 0;
				
				GameObject coin = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin", null, null);
				coin.transform.position = coinPosition;
				coin.GetComponent<Coin>().isAutogenerated = true;
				
				createdCoin ++;
				skipIndex += 1;

				// Each landing starts the next jump at the next flyPath speed; the final landing
				// returns the state instead.
				if (createdCoin < sectionCount) {
					verticalSpeed = (float)flyPath [skipIndex]; 
					g = pl.gravity;
				} else {
					
					result.path = simulatePathScript;
					result.index = simulateIndex;
					result.duration = simulateDuration;
					result.time = simulateTime;
					return result;
				}
				
				
			} else {
				
				// Example: speed 20 and a 0.02 step add 0.4 units per step, so an airborne coin
				// appears every 25 steps.
				minDistance += getScaledSpeed() * Player.fixedDt;
				
				if (minDistance >= flyHeight) {

					coinPosition = Vector3.Lerp (simulatePathScript.GetPathElement (simulateIndex - 1), simulatePathScript.GetPathElement (simulateIndex),
					                             singleProportion);
					if (simulateIndex < simulatePathScript.GetPathLength () - 1) {
						currentNormal = Vector3.Lerp(simulatePathScript.GetNormalElement(simulateIndex * 2 - 1), simulatePathScript.GetNormalElement((simulateIndex + 1) * 2 - 1), 
						                                    singleProportion);
						direction = Vector3.Lerp(simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1), simulatePathScript.GetPathElement(simulateIndex + 1) - simulatePathScript.GetPathElement(simulateIndex), singleProportion);
					} else {
						currentNormal = simulatePathScript.GetNormalElement(simulateIndex * 2 - 1);
						direction = simulatePathScript.GetPathElement(simulateIndex) - simulatePathScript.GetPathElement(simulateIndex - 1);
					}
					
					sideDirection = Vector3.Cross(direction, currentNormal).normalized;
					reverseSideDirection = -sideDirection;
					
					
					coinPosition += roadWidth * sideDirection;
					
					coinPosition += currentNormal * seaOffset; 
					
					minDistance = 0;

					GameObject coin = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin", null, null);
					coin.transform.position = coinPosition;
					coin.GetComponent<Coin>().isAutogenerated = true;
				}
			}
		}
	}
}
