/*
 * Loads the ExchangeList resource as JSON and keeps it in a static cache shared by every instance.
 */
using LitJson;
using UnityEngine;

public class EventMarketService : IEventMarketService
{
    private static JsonData jdItems;

    public EventMarketService()
    {

    }

    public static JsonData GetExchangeItems()
    {
        // Only the first call reads and parses the resource; later calls return that same object.
        if (jdItems != null)
            return jdItems;

        TextAsset textAsset = (TextAsset)Resources.Load("ExchangeList");
        jdItems = JsonMapper.ToObject(textAsset.ToString());

        return jdItems;
    }
}
