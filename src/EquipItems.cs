using UnityEngine;

/// <summary>
/// Attach this script to the player to quickly assign newly created items the player may be starting with.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			// Adds InvEquipment when the player has none yet.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int qualitySpan = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Quality is drawn from 0 to 11, because integer Range excludes 12.
					item.quality = (InvGameItem.Quality)Random.Range(0, qualitySpan);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this component after one run, and the equipped items stay.
		Destroy(this);
	}
}
