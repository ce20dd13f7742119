using UnityEngine;

/// <summary>
/// Very simple inventory slot that can contain one item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the item is handed back unchanged and nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
