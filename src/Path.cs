/*
 * Turns a road mesh into world-space path points for objects that follow the road, and returns its
 * parent road to the pool when a removal event applies to it. Awake caches the vertices and
 * normals and derives the point count. GetPathElement then maps an index to a vertex, converts it
 * to world space and remembers the result until CorrectPath clears the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Path : MonoBehaviour {

	private int pathLength = -1;
	public bool isLeft = false;
	public bool isRight = false;
	
	/// <summary>
	/// Caches world-space points by index; they go stale if the transform moves, until CorrectPath
	/// is called.
	/// </summary>
	private IDictionary<int, Vector3> pathDict = new Dictionary<int, Vector3>();
	
	public Mesh mesh;
	
	public Vector3[] vertices;
	
	private Vector3[] normals;

	public int height; // height is the height of the road into the soil

	public float roadWidthFactor = 1.0f;

	public float roadLength = 116;

	public bool freezeLeftRight;

	



	// Use this for initialization
	void Awake () {
		// Handle road removement
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_LEFT);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_RIGHT);
		
		mesh = GetComponent<MeshFilter>().sharedMesh;
		// This changes the shared mesh asset, so every object using the same mesh gets the new
		// normals.
		mesh.RecalculateNormals();
		
		vertices = mesh.vertices;
		normals = mesh.normals;
		
		// Two vertices per path point, so a 40-vertex mesh gives 20 points.
		pathLength = vertices.Length / 2;
		
		CorrectPath ();
		
	}
	
		
	public int GetPathLength(){
		return pathLength;
	}
	
	public Vector3 GetPathElement(int idx){
		if(pathDict.ContainsKey(idx)){
			return pathDict[idx];
		}
		else{
			Vector3 rawPos;
			// The first three indices use specific vertices; any other index uses vertex idx*2, so
			// index 7 reads vertices[14].
			if(idx == 0) // start of the path
			{
				rawPos = vertices[3];
			}
			else if(idx == 1){
				rawPos = vertices[1];
			}
			else if(idx == 2){
				rawPos = vertices[4];
			}
			else{
				rawPos = vertices[idx * 2];
			}
						
			Vector3 retVal = transform.TransformPoint(rawPos);
			
			pathDict[idx] = retVal;
			
			return retVal;
			
		}
	}
	
	public Vector3 GetNormalElement(int idx){
		// Unlike GetPathElement, this indexes the normals array directly, with no doubling.
		return transform.TransformDirection(normals[idx]).normalized;
	}
	
	public void CorrectPath(){
		pathDict.Clear();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnRemoveRoad(){
		// Only a parent named "road-seaaaa" is returned to the pool.
		if(transform.parent.name.Equals("road-seaaaa") ){
                ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
		}
	}
	
	private void OnRemoveRoadSplitLeft(){
		if(isLeft){
                ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
        }
	}
	
	private void OnRemoveRoadSplitRight(){
		if(isRight){
                ObjectPool.DefaultObjectPool.returnObjectToPool(transform.parent.gameObject);
		}
	}

}
