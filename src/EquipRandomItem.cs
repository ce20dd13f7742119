using UnityEngine;

/// <summary>
/// Attach this script to the player to quickly assign newly created items the player may be starting with.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick()
	{
		if (equipment == null) return;
		// Draws from the first database only, and the list index also serves as the item ID.
		var itemList = InvDatabase.list[0].items;
		if (itemList.Count == 0) return;

		int qualitySpan = 12;
		// Integer Range gives an index from 0 to Count-1.
		int index = Random.Range(0, itemList.Count);
		var bi = itemList[index];
		var item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualitySpan);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
