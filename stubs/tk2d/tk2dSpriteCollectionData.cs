// Stand-in for tk2d's tk2dSpriteCollectionData: the names of a collection's sprites, their index being the sprite id.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	// As in tk2d, an unknown name gives sprite 0.
	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		return id < 0 ? 0 : id;
	}
}
