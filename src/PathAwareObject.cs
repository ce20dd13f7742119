/*
 * Records where an object was spawned on a road path, its proportion along that path and its local
 * spawn position. When the object or a child has a RoadFollower, it also sets up that follower and
 * places the first child's mesh at the matching point on the path.
 */
using UnityEngine;
public class PathAwareObject:MonoBehaviour
{
	public bool activeAtStart;
	public float zProportion;
	public Path path;
	public Vector3 bornLocalPosition;

	/// <summary>
	/// Reads activeAtStart to decide whether the follower starts enabled, so that field must be set
	/// before this call.
	/// </summary>
	public virtual void setBornPosition(Path _path,float _zProportion,Vector3 _bornLocalPosition)
	{
		this.path = _path;
		this.zProportion = _zProportion;
		this.bornLocalPosition = _bornLocalPosition;

		RoadFollower rf = gameObject.GetComponentInChildren<RoadFollower> ();
		if (rf != null) {
			rf.Reset ();
			rf.enabled = this.activeAtStart;
			rf.setPath (this.path);
			rf.setCurrentProportion (this.zProportion);
			PositionAndRotation pos = RoadFollower.getPositionByProportion (this.path, this.zProportion);
			GameObject mesh = transform.GetChild (0).gameObject;
			mesh.transform.position = pos.position;
			mesh.transform.rotation = pos.rotation;
			// Applied after the path rotation, this extra 180° local yaw turns the mesh to face
			// back along the path.
			mesh.transform.localRotation *= Quaternion.Euler (0, 180, 0);
		}
	}

	public Path getBornPath(){
		return this.path;
	}

	public float getBornZProportion(){
		return this.zProportion;
	}
	void Start()
	{
	}

	void Update()
	{
	}
}
