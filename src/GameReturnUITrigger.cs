/*
 * Trigger component that checks whether the entering object is named PlayerNoumenon.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class GameReturnUITrigger : MonoBehaviour
{

	GameObject preloader;

	// Use this for initialization
	void Start()
	{
		
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
		}
	}
	
}
