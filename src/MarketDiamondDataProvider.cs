/*
 * Holds the fixed list of six diamond packs for the market panels. A static method returns it as a
 * fresh ArrayList of MarketDiamondData in ascending price order.
 */
using System.Collections;

using UnityEngine;
public class MarketDiamondData
{
    public string name;
    public string icon;
    public int price;
    public int value;
    public MarketDiamondData(string _name, string _icon, int _price, int _value)
    {
        this.name = _name;
        this.icon = _icon;
        this.price = _price;
        this.value = _value;
    }
}

public class MarketDiamondDataProvider : MonoBehaviour
{
    public MarketDiamondDataProvider() { }
    /// <summary>
    /// Each call builds new objects, so callers share no state; the display scripts depend on the
    /// order in which entries are added below.
    /// </summary>
    public static ArrayList GetMarketDiamondlistDatas()
    {
        // Arguments are display name, sprite name, price and diamond count; for example, price 2
        // gives 20 diamonds and price 20 gives 288.
        MarketDiamondData diamond1 = new MarketDiamondData("一点钻石", "DiamondType1", 2, 20);
        MarketDiamondData diamond2 = new MarketDiamondData("一袋钻石", "DiamondType2", 6, 68);
        MarketDiamondData diamond3 = new MarketDiamondData("一堆钻石", "DiamondType3", 10, 118);
        MarketDiamondData diamond4 = new MarketDiamondData("一桶钻石", "DiamondType4", 15, 188);
        MarketDiamondData diamond5 = new MarketDiamondData("一箱钻石", "DiamondType5", 18, 238);
        MarketDiamondData diamond6 = new MarketDiamondData("一箱钻石", "DiamondType6", 20, 288);

        ArrayList DiamondDatas = new ArrayList();
        DiamondDatas.Add(diamond1);
        DiamondDatas.Add(diamond2);
        DiamondDatas.Add(diamond3);
        DiamondDatas.Add(diamond4);
        DiamondDatas.Add(diamond5);
        DiamondDatas.Add(diamond6);
        return DiamondDatas;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
