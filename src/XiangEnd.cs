using UnityEngine;

public class XiangEnd : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Reacts only to a collider whose object is named PlayerNoumenon.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		GameObject otherGameObject = other.gameObject;
		if (otherGameObject.name == "PlayerNoumenon") {
		}	
	}
}
