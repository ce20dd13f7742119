/*
 * Extends the road under this object's parent by one step, taking pieces from the object pool and
 * placing them against the last points of the current Path. A static lane state shared by all
 * instances picks the next piece. NORMAL spawns a default piece and becomes SPLIT. SPLIT spawns
 * left and right start sections plus a freezer and becomes TBD. TBD resolves from the player's
 * lane into LEFT2 or RIGHT2, which step through 3, 4 and 5 back to NORMAL. Notification handlers
 * flip local pause flags.
 */
using UnityEngine;

public class RoadCretor : MonoBehaviour
{

	//store the next roads we've made
	private GameObject nextRoad;

	/// <summary>
	/// Static and starting at NORMAL, so the first CreateRoad of a scene spawns the default piece
	/// and switches to SPLIT.
	/// </summary>
	public static RoadLeftRightStatus leftRightStatus = RoadLeftRightStatus.NORMAL;
	public static RoadLeftRightStatus lastLeftRightStatus = RoadLeftRightStatus.SPLIT;
	public GameObject wayPoint;
	float existLife;

	string[,] specialRoadPatterns = new string[2, 2]{ { "a", "b" }, { "a", "b" } };
	bool playerEnterTrigger;
	bool paues;
	// store the current path which is active
	static Path nextRoadPath;
	NotificationCenter pauseCenter;
	NotificationCenter deleteRoadCenter;
	private bool fishPauseBool;
	/// <summary>
	/// Set only by the split branch of CreateRoad, which does not hand these sections to the
	/// player's follower.
	/// </summary>
	public static Path leftStartSection;
	public static Path rightStartSection;

	// Use this for initialization
	void Start ()
	{
		// Registers under names matching the handler methods PauseGame, ReturnGame and DeleteRoad
		// below.
		pauseCenter = NotificationCenter.DefaultCenter;
		pauseCenter.AddObserver (this, "PauseGame");
		pauseCenter.AddObserver (this, "ReturnGame");
		deleteRoadCenter = NotificationCenter.DefaultCenter;
		deleteRoadCenter.AddObserver (this, "DeleteRoad");
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.FISH_PAUSE_TIME);

	}

	/// <summary>
	/// The static fields outlive this instance, so they are reset here when it is destroyed.
	/// </summary>
	protected virtual void OnDestroy ()
	{
		leftStartSection = null;
		rightStartSection = null;
		nextRoadPath = null;
	}

	//create the road
	public void CreateRoad ()
	{
		// Takes the first Path found under the parent, so the parent must hold at least one Path.
		Path currentRoad = this.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path> () [0];

		// While a split is undecided, a road whose width factor is about 3 proceeds only if its
		// side matches the player's lane. For example, a left road returns early when the player
		// is not on the left lane, so only the trigger on the chosen side builds further.
		if ( Mathf.Abs (currentRoad.roadWidthFactor - 3.0f) < 0.001 && leftRightStatus == RoadLeftRightStatus.TBD) {
			if (( currentRoad.isLeft && !Player.sharedPlayer ().isOnLeftLane ()) ||
				( !currentRoad.isLeft && !Player.sharedPlayer ().isOnRightLane ())) {
				Debug.Log ("rule out path "+currentRoad.isLeft);
				return;
			}
		}

		if (leftRightStatus == RoadLeftRightStatus.TBD) {
			// Records the lane not chosen, seen from the player: being on the left gives
			// RIGHT2.
			leftRightStatus = Player.sharedPlayer ().isOnLeftLane () ? RoadLeftRightStatus.RIGHT2 : RoadLeftRightStatus.LEFT2;
		}
		playerEnterTrigger = true;
		// NOTE: Don't make a new road object each time so we can optimize this with a memory pool.
		
		int levelNum = Random.Range (1, 4);
		levelNum = 4;
		int pattern = Random.Range (1, 7);
		string path = null;
		// This is the pool key used when no lane state picks another piece, as for NORMAL and the
		// LEFT4/RIGHT4 steps.
		string path2 = "road-seaaaa";
		levelNum = 4;
		if (pattern == 1) {
			path = "Obstacles/Level_E_01";
		} else if (pattern == 2) {
			path = "Obstacles/Level_E_02";
		} else if (pattern == 3) {
			path = "Obstacles/Level_M_01";
		} else if (pattern == 4) {
			path = "Obstacles/Level_M_02";
		} else if (pattern == 5) {
			path = "Obstacles/Level_H_02";
		} else if (pattern == 6) {
			path = "Obstacles/Level_HH_01";			
		}
		path = "Obstacles/Level_M_04";
		string caidanzu = "Sideview/caidanzu";

		// up is the direction between the last two path points, so the current Path needs at least
		// two elements.
		Quaternion rot;
		// calculate the angle
		Vector3 up = currentRoad.GetPathElement (currentRoad.GetPathLength () - 1) - currentRoad.GetPathElement (currentRoad.GetPathLength () - 2);
		
		// NOTE: Have to play with widths and factors here with gameobject in away to make cross product work.
		// this would also fail if the associated gameobject moves
		GameObject gmcr = (transform.parent).GetChild (0).gameObject;
		Mesh roadMesh = gmcr.GetComponent<MeshFilter> ().mesh;
		Vector3[] verts = roadMesh.vertices;
		// only change the last two elements instead of all because we call this every frame.
		for (int i=(verts.Length-2); i<verts.Length; i++)
		{
			verts[i] = gmcr.transform.TransformPoint (verts[i]);
		}
		// from is the last edge of the road mesh in world space, so the mesh needs at least two
		// vertices.
		Vector3 from = verts [verts.Length - 1] - verts [verts.Length - 2];
		Vector3 upVector = up;
		
		// cross product of up and forward
		Vector3 rightVector = new Vector3 (upVector.y * from.z, upVector.z * from.x, upVector.x * from.y);
		Vector3 backwardVector = new Vector3 (upVector.z * from.y, upVector.x * from.z, upVector.y * from.x);
		
		// now generate _a_ forward vector we're guarenteed to be orthongonal to up and right 
		Vector3 forwardVector = backwardVector - rightVector;
		
		// rightVector and backwardVector combine to forward = from × up. For example, up (0,1,0)
		// and from (0,0,1) give forward (-1,0,0).
		rot = Quaternion.LookRotation (forwardVector, upVector);
		
		// This equals up × forward normalized. With the example above it is (0,0,1), the same
		// direction as from.
		Vector3 rightCr = Vector3.Cross (upVector, forwardVector).normalized;
		Vector3 leftVector = -rightCr;

		
		// Keeps the state from before this call's transition.
		lastLeftRightStatus = leftRightStatus;

		int currentRoadPathLength = currentRoad.GetPathLength ();
		if (leftRightStatus != RoadLeftRightStatus.SPLIT) {
			if (leftRightStatus == RoadLeftRightStatus.LEFT2) {
				path2 = "pipecurveleft";
				leftRightStatus = RoadLeftRightStatus.LEFT3;
			} else if (leftRightStatus == RoadLeftRightStatus.RIGHT2) {
				path2 = "pipecurveright";
				leftRightStatus = RoadLeftRightStatus.RIGHT3;
			} else if (leftRightStatus == RoadLeftRightStatus.LEFT3) {
				path2 = "pipestraightleftEnd";
				leftRightStatus = RoadLeftRightStatus.LEFT4;
			} else if (leftRightStatus == RoadLeftRightStatus.RIGHT3) {
				path2 = "pipestraightright";
				leftRightStatus = RoadLeftRightStatus.RIGHT4;
			} else if (leftRightStatus == RoadLeftRightStatus.LEFT4) {
				leftRightStatus = RoadLeftRightStatus.LEFT5;
			} else if (leftRightStatus == RoadLeftRightStatus.RIGHT4) {
				leftRightStatus = RoadLeftRightStatus.RIGHT5;
			} else if (leftRightStatus == RoadLeftRightStatus.LEFT5 || leftRightStatus == RoadLeftRightStatus.RIGHT5) {
				leftRightStatus = RoadLeftRightStatus.NORMAL;
			}
			nextRoad = ObjectPool.DefaultObjectPool.GetObjectFromPool (path2, null, null);

			nextRoadPath = nextRoad.transform.GetChild (0).gameObject.GetComponent<Path> ();
			nextRoad.transform.rotation = rot;

			// Places the piece at the last path point, shifted along its own right axis, which
			// comes from rot after the line above. A width factor of 3 shifts it by a third of
			// RoadFollower.roadWidth.
			nextRoad.transform.position = new Vector3 (currentRoad.GetPathElement (currentRoadPathLength - 1).x, currentRoad.GetPathElement (currentRoadPathLength - 1).y, currentRoad.GetPathElement (currentRoadPathLength - 1).z) + RoadFollower.roadWidth / (currentRoad.roadWidthFactor) * nextRoad.transform.right;
			nextRoadPath.CorrectPath ();

			// Only the non-split branch hands its piece to the player's follower as the path
			// ahead.
			Player.sharedPlayer ().roadFollower.pathAhead = nextRoadPath;

			// NORMAL becomes SPLIT at once, so the next call builds the split.
			if (leftRightStatus == RoadLeftRightStatus.NORMAL) {
				leftRightStatus = RoadLeftRightStatus.SPLIT;
			}
		} else {
			leftRightStatus = RoadLeftRightStatus.TBD;
			// Uses the same end point and width offset as the single-piece branch, but along
			// rightCr.
			Vector3 noOffsetPos = new Vector3 (currentRoad.GetPathElement (currentRoad.GetPathLength () - 1).x, currentRoad.GetPathElement (currentRoad.GetPathLength () - 1).y, currentRoad.GetPathElement (currentRoad.GetPathLength () - 1).z) + rightCr * RoadFollower.roadWidth / (currentRoad.roadWidthFactor);


			GameObject leftSection = ObjectPool.DefaultObjectPool.GetObjectFromPool ("pipestraightleftStart", null, null);
			Path leftSectionPath = leftSection.transform.GetChild (0).gameObject.GetComponent<Path> ();
			leftStartSection = leftSectionPath;
			// Both sections are offset along leftVector, by Player.WIDTH_LEFT here and
			// Player.WIDTH_RIGHT for the right section.
			leftSection.transform.position = noOffsetPos + Player.WIDTH_LEFT * leftVector;
			leftSection.transform.rotation = rot;
			leftSectionPath.CorrectPath ();

			GameObject rightSection = ObjectPool.DefaultObjectPool.GetObjectFromPool ("pipestraightright", null, null);
			Path rightSectionPath = rightSection.transform.GetChild (0).gameObject.GetComponent<Path> ();
			rightStartSection = rightSectionPath;
			rightSection.transform.position = noOffsetPos + Player.WIDTH_RIGHT * leftVector;
			rightSection.transform.rotation = rot;
			rightSectionPath.CorrectPath ();

			// The freezer shares the split's base position and rotation without any lane offset.
			GameObject freezer = ObjectPool.DefaultObjectPool.GetObjectFromPool ("LeftRightFreezer", null, null);
			freezer.transform.rotation = rot;
			freezer.transform.position = noOffsetPos;
		}
	}
	//get the clockwise angle of two positions
	float GetAngle (Vector3 p1, Vector3 p2)
	{
		//ignore the height
		if (Mathf.Abs (p2.z - p1.z) < 0.001) {
			// When the z difference is under 0.001, the points are treated as lying along x. The
			// result is 90 when p2 has the larger x and 270 otherwise, including when the x values
			// are equal.
			if (p2.x > p1.x) {
				return 90;
			} else {
				return 270;
			}
		}

		Vector3 bias = (p2 - p1);
		// Height is ignored: the cosine is the z part over the length in the xz plane. For p1 at
		// the origin and p2 (1,0,1), cos is 0.7071, giving 45. For p2 (-1,0,1), the sign flip
		// below gives -45.
		float cos = bias.z / Mathf.Sqrt (bias.x * bias.x + bias.z * bias.z);

		Debug.Log ("cos " + cos * 180 / 3.1415926F + "  arcos: " + Mathf.Acos (cos) * 180 / 3.1415926F);

		if (p2.x < p1.x) {
			Debug.Log ("aa");
			return -Mathf.Acos (cos) * 180 / 3.1415926F;
		} else {
			Debug.Log ("bb");
			return Mathf.Acos (cos) * 180 / 3.1415926F;
		}
	}

	private void ReturnGame ()
	{
		paues = false;
	}

	private void PauseGame ()
	{
		paues = true;
	}

	private void DeleteRoad ()
	{
	}



	private void FishPauseTime ()
	{
		// Flips on each notification, so two notifications restore the previous value.
		fishPauseBool = !fishPauseBool;
	}
}
