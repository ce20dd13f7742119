/*
 * Builds the fixed catalogue of six coin packs that the market panels read. Each call returns a
 * new ArrayList of MarketCoinData in ascending price order, and the display scripts index it by
 * position.
 */
using System.Collections;

using UnityEngine;
public class MarketCoinData
{
    public string name;
    public string icon;
    public int price;
    public int value;
    public MarketCoinData(string _name, string _icon, int _price, int _value)
    {
        this.name = _name;
        this.icon = _icon;
        this.price = _price;
        this.value = _value;
    }
}
public class MarketCoinDataProvider : MonoBehaviour
{
    public MarketCoinDataProvider() { }
    /// <summary>
    /// Static, so callers need no component instance; new objects are built on every call, so one
    /// caller's edits never reach another.
    /// </summary>
    public static ArrayList GetMarketCoinlistDatas()
    {
        // Arguments are name, sprite name, price and coin amount; for example, price 20 gives 1000
        // coins.
        MarketCoinData coin1 = new MarketCoinData("一点金币", "coinType1", 20, 1000);
        MarketCoinData coin2 = new MarketCoinData("一袋金币", "coinType2", 50, 2888);
        MarketCoinData coin3 = new MarketCoinData("一堆金币", "coinType3", 100, 5888);
        MarketCoinData coin4 = new MarketCoinData("一桶金币", "coinType4", 200, 12888);
        MarketCoinData coin5 = new MarketCoinData("一箱金币", "coinType5", 500, 32888);
        MarketCoinData coin6 = new MarketCoinData("一大箱金币", "coinType6", 1200, 83888);

        ArrayList CoinDatas = new ArrayList();
        CoinDatas.Add(coin1);
        CoinDatas.Add(coin2);
        CoinDatas.Add(coin3);
        CoinDatas.Add(coin4);
        CoinDatas.Add(coin5);
        CoinDatas.Add(coin6);
        return CoinDatas;
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
