/*
 * Gives flight energy when the object named PlayerNoumenon touches this pickup: it plays a
 * particle, counts the pickup, adds energy, then deactivates it.
 */
using UnityEngine;

public class FlyEnergy : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		GameObject otherGameObject = other.gameObject;

		if (otherGameObject.name == "PlayerNoumenon") {

			Player.sharedPlayer().GetComponent<ToolParticleActiveManager>().CreateGetFlyEnergyParticle();
			
			Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_COLLECTION_FLIGTH_ENERGY, 1);
			
			// Each bottle adds 0.5 plus the skill bonus; for example, a bonus of 0.1 gives 0.6.
			Player.sharedPlayer().flightStatus.AddFlightEnergy(0.5f + ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyBottleExtraUp());
			gameObject.SetActive (false);
		} 
	}
}
