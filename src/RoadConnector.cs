using UnityEngine;

public class RoadConnector : MonoBehaviour
{

	public static float ROAD_OFFSET_UP_Y = 2.8f;

	public static float ROAD_OFFSET_DOWN_Y = 2.8f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Takes a road from the pool and fits it to the end of currentRoad; with no current road it
	/// starts at the origin instead.
	/// </summary>
	public static Path ConnectRoad (Path currentRoad, RoadSelectResult roadSelectResult)
	{
		//create the road;
		//need to get nextRoad from Object Pool
		GameObject nextRoad = ObjectPool.DefaultObjectPool.GetObjectFromPool (roadSelectResult.roadName, null, null);
		// The Path component is expected on the road's first child.
		Path nextRoadPath = nextRoad.transform.GetChild (0).gameObject.GetComponent<Path> ();
		if (currentRoad != null) {
			// calculate the angle
			Path cr = currentRoad;
			int length = cr.GetPathLength ();
			Quaternion rot;
			// Needs at least two path points; the last segment gives the up direction used below.
			Vector3 up = cr.GetPathElement (cr.GetPathLength () - 1) - cr.GetPathElement (cr.GetPathLength () - 2);

			// NOTE: Have to play with widths and factors here with gameobject in away to make cross product work.
			// this would also fail if the associated gameobject moves
			GameObject gmcr = currentRoad.gameObject;
			Vector3[] verts = currentRoad.vertices;
			Vector3 from = gmcr.transform.TransformPoint (verts[verts.Length - 1]) - gmcr.transform.TransformPoint (verts[verts.Length - 2]);

			Vector3 upVector = up;

			// cross product of up and forward
			Vector3 rightVector = new Vector3 (upVector.y * from.z, upVector.z * from.x, upVector.x * from.y);
			Vector3 backwardVector = new Vector3 (upVector.z * from.y, upVector.x * from.z, upVector.y * from.x);

			// now generate _a_ forward vector we're guarenteed to be orthongonal to up and right 
			Vector3 forwardVector = backwardVector - rightVector;

			// LookRotation needs forwardVector non-zero and not parallel to upVector.
			rot = Quaternion.LookRotation (forwardVector, upVector);

			Vector3 rightCr = Vector3.Cross (upVector, forwardVector).normalized;
			Vector3 leftVector = -rightCr;


			// a position aligned with where the road ends
			Vector3 posNoOffset = new Vector3 (cr.GetPathElement (cr.GetPathLength () - 1).x, cr.GetPathElement (cr.GetPathLength () - 1).y, cr.GetPathElement (cr.GetPathLength () - 1).z) + rightCr * RoadFollower.roadWidth / (cr.roadWidthFactor);

			//set the road position & rotation

			if (roadSelectResult.roadName.Equals("road-xiang-right")||roadSelectResult.roadName.Equals("road-xiang-right-haigu")) {
				Vector3 posNoOffset1 = new Vector3 (cr.GetPathElement (cr.GetPathLength () - 1).x, cr.GetPathElement (cr.GetPathLength () - 1).y, cr.GetPathElement (cr.GetPathLength () - 1).z);
				nextRoad.transform.rotation = Quaternion.LookRotation (forwardVector, leftVector);
				// These two side pieces stand on their side, so the left vector is used as up and
				// the piece is raised 14.5 along the road's up direction.
				nextRoad.transform.position = posNoOffset1 + leftVector * (14.626f - RoadFollower.roadWidth / (cr.roadWidthFactor)) + upVector.normalized * 14.5f;

			} else if (roadSelectResult.roadName.Equals("road-xiang-left")) {
				nextRoad.transform.rotation = Quaternion.LookRotation (forwardVector, rightCr);
				nextRoad.transform.position =posNoOffset  +rightCr*14.5f + upVector.normalized * 14.5f;
			} else {
				nextRoad.transform.rotation = rot;
				// Shifts the road sideways by roadPosX lane widths and along forward by height
				// times 2.8, since both offset constants currently share that value.
				nextRoad.transform.position = posNoOffset + Player.WIDTH_RIGHT * roadSelectResult.roadPosX * leftVector +( (nextRoadPath.height>0?ROAD_OFFSET_UP_Y:ROAD_OFFSET_DOWN_Y) * nextRoadPath.height)*forwardVector.normalized;
			}

		} else {
			//first time need to start the road from scratch
			nextRoad.transform.rotation = Quaternion.Euler (-90, 180, 0);
			nextRoad.transform.position = Vector3.zero;
		}
		// CorrectPath runs after the final position and rotation are set, so the path is computed
		// for the placed road.
		nextRoadPath.CorrectPath ();
		return nextRoadPath;
	}
}
