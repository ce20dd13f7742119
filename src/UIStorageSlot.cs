using UnityEngine;

/// <summary>
/// Example script showing how items picked up inside a UIStorageSlot can be displayed by assigning child widgets.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Reads through the storage and shows nothing when none is assigned.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item is handed back unchanged and nothing is stored.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
