/*
 * Places this object's parent along a Path, driven by a 0–1 proportion, in each LateUpdate.
 * setCurrentProportion turns the proportion into a segment end index and a blend fraction, stored
 * in shared fields. LateUpdate then interpolates the position between the two points, blends the
 * facing of neighbouring segments using the path normals, and shifts sideways. setPath or Start
 * must correct the path first.
 */
using UnityEngine;
using System.Runtime;


public class RoadFollowerStatus
{
	public float index = 0;
	public float singleProportion = 0;
}

public class CoinSkipGenerationResult
{
	public Path path = null;
	public int index = 0;
	public double duration = 0.0f;
	public double time = 0;
}

public class PositionAndRotation
{
	public Vector3 position;
	public Quaternion rotation;
}

[ExecuteInEditMode()]
public class RoadFollowerSimulator : MonoBehaviour {
	public const float ROAD_WIDTH = 3.5f;
	public Path pathScript = null;
	int index = 0;
	float currentRoadWidthFactor = 0;
	public float proportion = 0;
	float lerpTime = 0;
	Player player;


	public void setPath(Path newPath)
	{
		newPath.CorrectPath ();

		pathScript = newPath;
		currentRoadWidthFactor = newPath.roadWidthFactor;
	}

	void Start () {
		player = Player.sharedPlayer ();
		currentRoadWidthFactor = 3.0f;

		currentRoadWidthFactor = pathScript.roadWidthFactor;
		pathScript.CorrectPath();
		setCurrentProportion (0.0f);
	}

	public void setCurrentProportion(float zProportion)
	{
		// Example: a path of length 5 with proportion 0.6 gives 0.6×4 = 2.4, so index 2 and
		// lerpTime 0.4. Index then becomes 3, blending points 2 and 3.
		index = Mathf.FloorToInt (zProportion * (pathScript.GetPathLength () - 1));

		// Proportion 1 lands on the last point, so step back one to keep index−1 and index valid.
		// A lerpTime of 1 means the end of the final segment.
		if (index == pathScript.GetPathLength () - 1) {
			index--;
			lerpTime = 1.0f;
		} else {
			lerpTime = zProportion * (pathScript.GetPathLength () - 1) - index;
		}
		
		index++;
	}

	void LateUpdate () {
		if (pathScript == null) {
			return;
		}

		// Clamping keeps the computed index inside the path.
		proportion = Mathf.Clamp (proportion, 0.0f, 1.0f);
		setCurrentProportion (proportion);

		if (index >= pathScript.GetPathLength ()) {
			return;
		}

		transform.parent.transform.position = Vector3.Lerp (pathScript.GetPathElement(index - 1), pathScript.GetPathElement(index), lerpTime);

		Quaternion rotation;

		if (index < pathScript.GetPathLength () - 1) {
			rotation = Quaternion.Lerp (Quaternion.LookRotation (pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1), pathScript.GetNormalElement (index * 2 - 1)), Quaternion.LookRotation (pathScript.GetPathElement(index + 1) - pathScript.GetPathElement(index), pathScript.GetNormalElement ((index + 1) * 2 - 1)), lerpTime);
		} else {
			rotation = Quaternion.LookRotation (pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1), pathScript.GetNormalElement (index * 2 - 1));
		}
		transform.parent.rotation = rotation;

		// The shift is applied after the rotation, so right is relative to the path. It is smaller
		// when the width factor is larger.
		transform.parent.position += ROAD_WIDTH / currentRoadWidthFactor * - transform.parent.right;
	}
}
