// Stand-in for NGUI's inventory example InvEquipment: the items a character wears, one per slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	// Puts the item in its slot and returns what was there; an item without a slot is returned as it is.
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None) return item;
		if (item != null && item.baseItem != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		return prev;
	}

	public InvGameItem Equip (InvGameItem item)
	{
		return (item != null && item.baseItem != null) ? Replace(item.baseItem.slot, item) : item;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot) { return mItems[(int)slot]; }
}
