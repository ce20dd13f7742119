// Stand-in for tk2d's tk2dSprite: a sprite that shows one entry of its sprite collection by id.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		return Collection == null ? 0 : Collection.GetSpriteIdByName(name);
	}
}
