// Stand-in for NGUI's inventory example InvGameItem: one made item of a base kind.

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public int baseItemID;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	public InvBaseItem baseItem;

	public InvGameItem (int id, InvBaseItem bi) { baseItemID = id; baseItem = bi; }
}
