/*
 * Pet contract covering lookup, buying, upgrades, and which pet is used versus set as default.
 */
using System.Collections.Generic;

public interface IPetService
{
	Pet GetPet(int petId);
	bool CanGoToNextLevel(int petId);
	void BuyTargetPet(int targetId);
	Pet BuyPetSet(bool ishighQuality);
	IList<Pet> GetAllPets();
	Pet GetUsedPet();
	Pet GetDefaultPet();
	void UpgradePet(int petId);
	void UsePet(int petId);
	void SetDefaultPet(int petId);
}
