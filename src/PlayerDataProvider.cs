/*
 * Loads the CharacterData JSON once and caches it statically. It pads the data with 72 null
 * entries so that indices 100 and 101 can hold copies of entries 28 and 29.
 */
using UnityEngine;

public class PlayerDataProvider : MonoBehaviour
{
    static LitJson.JsonData jdItems;
    public static LitJson.JsonData getPlayers()
    {
        if (jdItems == null)
        {
            TextAsset CharacterDataTable = (TextAsset)Resources.Load("CharacterData");
            jdItems = LitJson.JsonMapper.ToObject(CharacterDataTable.ToString());
            for (int i=0; i < 72; i++)
            {
                jdItems.Add(null);
            }
            jdItems[100] = jdItems[28];
            jdItems[101] = jdItems[29];
        }
        
        return jdItems;
    } 
}
