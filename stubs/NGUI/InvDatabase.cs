// Stand-in for NGUI's inventory example InvDatabase: the enabled item databases and their items.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return mList.ToArray(); } }

	void OnEnable () { mList.Add(this); }
	void OnDisable () { mList.Remove(this); }

	// The upper 16 bits of id pick the database, the lower 16 bits the item's id16.
	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in mList)
			if (db.databaseID == (id >> 16))
				foreach (InvBaseItem item in db.items)
					if (item.id16 == (id & 0xFFFF)) return item;
		return null;
	}
}
