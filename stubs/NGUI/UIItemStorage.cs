// Stand-in for NGUI's inventory example UIItemStorage: a bag of numbered item slots.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem (int slot) { return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null; }

	// Stores the item and returns what the slot held; a slot past maxItemCount keeps nothing.
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
