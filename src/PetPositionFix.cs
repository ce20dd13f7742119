/*
 * Creates a pet container under the player's fourth child and puts a pet model in it at a fixed
 * offset. This happens when a pet is in use or when the guide index is 0.
 */
using UnityEngine;

public class PetPositionFix : MonoBehaviour {

	// Use this for initialization
	public PetPositionFix () {
	}

	public void SetupPetPosition(){
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		bool zhuxiao = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0;
		if(pet != null || zhuxiao){
			GameObject petContainer = new GameObject("petContainer");
			petContainer.transform.parent = Player.sharedPlayer().transform.GetChild(3);
			petContainer.transform.localPosition = Vector3.zero;

			GameObject petModel;

			// At guide index 0, pet0 is loaded even if a different pet is in use.
			if(zhuxiao){
				petModel = (GameObject) GameObject.Instantiate(Resources.Load("pets/pet0"));
			}else{
				petModel = (GameObject) GameObject.Instantiate(Resources.Load("pets/pet" + pet.id));
			}

			petModel.transform.parent = petContainer.transform;
			petModel.transform.localPosition = new Vector3(0.75f, 0, -1.15f);
		}
	}
}
