/*
 * Builds the pet catalogue once from the PetData JSON resource and merges each entry with its
 * saved level and owned flag, which are read from PreviewLabs.PlayerPrefs under a key prefix plus
 * the pet id. A purchase picks a pet through cumulative probability thresholds from the game data
 * service, then upgrades it if owned or marks it owned otherwise; BuyTargetPet does the same for a
 * given id. Upgrades stop at a per-quality top level and report the new level to the task service.
 * The pet in use is saved under USED_PET_ID_KEY, while the default pet id is held only in memory.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 宠物服务，提供与宠物相关操作
/// </summary>
public class PetService : IPetService
{
	/// <summary>
	/// Key prefixes; the pet id is appended, so pet 3's owned flag lives under "PET_OWN_KEY3" and
	/// its level under "PET_LEVEL_KEY3".
	/// </summary>
	public static string PET_OWN_KEY = "PET_OWN_KEY";
	public static string PET_LEVEL_KEY = "PET_LEVEL_KEY";
	public static string USED_PET_ID_KEY = "USED_PET_ID_KEY";

	/// <summary>
	/// Filled once by the constructor; every lookup by id scans it linearly.
	/// </summary>
	private IList<Pet> pets;

	/// <summary>
	/// -1 means no default was set, and GetDefaultPet then falls back to the first loaded pet.
	/// </summary>
	private int defaultPetId = -1;

	public IGameDataService gameDataService = new GameDataService();

	/// <summary>
	/// 宠物服务构造函数
	/// 在服务构造函数中读取所有宠物配置
	/// </summary>
	public PetService()
	{
		TextAsset text = (TextAsset)Resources.Load ("PetData");
		LitJson.JsonData cardsText = LitJson.JsonMapper.ToObject(text.ToString());
		// This local list shadows the field and is only assigned to it after every entry is
		// parsed.
		IList<Pet> pets = new List<Pet>();

		for (int counter = 0; counter < cardsText.Count; counter++) {
			string name = cardsText[counter]["name"].ToString();
			int id = int.Parse(cardsText[counter]["id"].ToString ());
			int quality = int.Parse(cardsText[counter]["star"].ToString ());
			string desc = cardsText [counter] ["desc"].ToString ();
			string model = cardsText [counter] ["3dmodel"].ToString ();
			string image = cardsText [counter] ["image"].ToString ();
			LitJson.JsonData skills = cardsText [counter] ["skills"];

			Pet pet = new Pet ();

			pet.name = name;
			pet.id = id;
			// GetPetLevel and GetPetOwnedStatus write defaults (level 1, not owned) for pets seen
			// for the first time, so construction also persists these keys.
			pet.level = GetPetLevel (pet.id);
			pet.quality = quality;
			pet.owned = GetPetOwnedStatus (pet.id);
			pet.desc = desc;
			pet.model = model;
			pet.image = image;
			pet.skills = skills;

			pets.Add(pet);
		}

		this.pets = pets;

		// Pet 0 is marked owned on every construction; this needs an entry with id 0, because
		// OwnPet dereferences the lookup result.
		OwnPet (0);
	}
	/// <summary>
	/// 取得宠物方法
	/// </summary>
	/// <returns>返回宠物，失败则返回null</returns>
	/// <param name="petId">宠物的ID</param>
	public Pet GetPet (int petId)
	{
		// Returns the first pet whose id matches, or null when none does.
		for(int counter=0;counter<pets.Count;counter++)
		{
			if(pets[counter].id==petId)
			{
				return pets[counter];
			}
		}
		return null;
	}
	public string[] GetNowUsedPetSkills ()
	{
		Pet pet = GetUsedPet();
		if(pet!=null)
		{
			// The skills JSON value is read as an array, and each element is turned into its
			// string form.
			string[] skills = new string[pet.skills.Count];
			for(int counter=0;counter<pet.skills.Count;counter++)
			{
				skills[counter]=pet.skills[counter].ToString();
			}
			return skills;
		}
		return null;
	}
	/// <summary>
	/// 获取当前所有宠物
	/// </summary>
	/// <returns>宠物数组</returns>
	public IList<Pet> GetAllPets()
	{
		return pets;
	}

	public string[] GetPetSkillsWithID(int id)
	{
		Pet pet = GetPet(id);
		if(pet!=null)
		{
			string[] skills = new string[pet.skills.Count];
			for(int counter=0;counter<pet.skills.Count;counter++)
			{
				skills[counter]=pet.skills[counter].ToString();
			}
			return skills;
		}
		return null;
	}

	/// <summary>
	/// 购买一次随机宠物
	/// </summary>
	/// <param name="ishighQuality"></param>
	/// <returns>返回的宠物</returns>
	public Pet BuyPetSet(bool ishighQuality)
	{
		System.Random rnd = new System.Random();
		Pet pet;

		float[] buyPetProbability;
		if(ishighQuality)
		{
			//代表使用钻石购买， 宠物概率不一样
			buyPetProbability = gameDataService.GetBuyPetDiamondProbability();
		}
		else
		{
			buyPetProbability = gameDataService.GetBuyPetCoinProbability();
		}
		// The index chosen from the probability table is used directly as a pet id, so the table's
		// positions line up with pet ids.
		pet = GetPet (RandomPet (buyPetProbability));

		if(pet.owned==true)
		{
			UpgradePet(pet.id);
		}
		else
		{
			OwnPet(pet.id);
		}

		return pet;
	}

	private int RandomPet(float[] buyPetProbability)
	{
		// Unity's Random.value lies in [0,1], so this gives a roll in [0,100] that is compared
		// against cumulative thresholds.
		float random = UnityEngine.Random.value * 100;

		int index = -1;

		if (random <= buyPetProbability [0])
		{
			index = 0;
		}
		else
		{
			// Example with thresholds {50, 80, 100}: a roll of 65 is above 50 and at most 80, so
			// index 1; a roll of 30 is caught above as index 0.
			for (int counter = 1; counter < buyPetProbability.Length; counter ++)
			{
				if (random > buyPetProbability[counter-1] && random <= buyPetProbability[counter])
				{
					index = counter;
				}
			}
		}
		// Stays -1 only when the roll exceeds the last threshold, which happens when the table's
		// last entry is below 100.
		if(index == -1)
		{
			UnityEngine.Debug.LogError("imposible probability");
		}
		return index;
	}

	public void BuyTargetPet(int targetId)
	{
		Pet pet = GetPet (targetId);
		if(pet.owned==true)
		{
			UpgradePet(targetId);
		}
		else
		{
			OwnPet(targetId);
		}
	}
	
	/// <summary>
	/// 宠物升级方法
	/// </summary>
	/// <param name="petId">宠物ID</param>
	public void UpgradePet(int petId)
	{
		//允许再次升级
		if (CanGoToNextLevel(petId))
		{
			//获取宠物对象
			Pet pet = GetPet(petId);
			//每升级一次，增加1级
			pet.level++;
			// The incremented level is written back right away, so the saved level matches the
			// in-memory pet.
			SetPetLevel (petId, pet.level);
		
			//QuestService改变宠物升级目标值
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_UPGRADE,pet.level);
		}
		else
		{
			UnityEngine.Debug.Log("level max");
		}
	}

	/// <summary>
	/// 拥有宠物
	/// </summary>
	/// <param name="petId">宠物ID</param>
	private void OwnPet(int petId)
	{
		Pet pet = GetPet (petId);
		pet.owned = true;
		SetPetOwnedStatus (petId, pet.owned);
	}

	public bool CanGoToNextLevel(int petId)
	{
		// Example: if quality 3 has a top level of 10, a pet at level 10 returns false and
		// UpgradePet only logs.
		if(GetPet(petId).level>=gameDataService.GetPetTopLevelForQuality(GetPet(petId).quality))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// 获取正在使用的宠物
	/// </summary>
	/// <returns>返回正在使用的宠物，失败返回null</returns>
	public Pet GetUsedPet()
	{
		// Without a saved id this returns null, and GetNowUsedPetSkills then returns null as well.
		if(PreviewLabs.PlayerPrefs.HasKey(USED_PET_ID_KEY))
		{
			return GetPet(PreviewLabs.PlayerPrefs.GetInt(USED_PET_ID_KEY));
		}
		else
		{
			return null;
		}
	}
	/// <summary>
	/// 使用宠物
	/// </summary>
	/// <param name="petId">宠物的ID</param>
	public void UsePet(int petId)
	{
		PreviewLabs.PlayerPrefs.SetInt(USED_PET_ID_KEY,petId,true);
	}

	public void SetDefaultPet(int petId)
	{
		defaultPetId = petId;
	}

	public Pet GetDefaultPet()
	{
		if(defaultPetId == -1)
		{
			// The first pet in the order of the PetData file.
			return GetAllPets()[0];
		}
		return GetPet(defaultPetId);
	}
	
	//设置属性与获取属性是否拥有
	public void SetPetOwnedStatus(int petId,bool owned)
	{
		string finalKey = PET_OWN_KEY + petId.ToString();
		PreviewLabs.PlayerPrefs.SetBool(finalKey, owned, true);
	}

	public bool GetPetOwnedStatus(int petId)
	{
		string finalKey = PET_OWN_KEY + petId.ToString();
		if (!PreviewLabs.PlayerPrefs.HasKey(finalKey))
		{
			// Writes false on first query so the key exists from then on.
			PreviewLabs.PlayerPrefs.SetBool(finalKey,false,true);
		}
		bool isOwn = PreviewLabs.PlayerPrefs.GetBool(finalKey);
		return isOwn;
	}

	public void SetPetLevel(int petId,int level)
	{
		string finalKey = PET_LEVEL_KEY + petId.ToString();
		PreviewLabs.PlayerPrefs.SetInt(finalKey, level , true);
	}
	
	public int GetPetLevel(int petId)
	{
		string finalKey = PET_LEVEL_KEY + petId.ToString();
		if (!PreviewLabs.PlayerPrefs.HasKey(finalKey))
		{
			PreviewLabs.PlayerPrefs.SetInt(finalKey,1,true);
		}
		int level = PreviewLabs.PlayerPrefs.GetInt(finalKey);
		return level;
	}
}
