/*
 * Writes coin prices and amounts into child items that already exist, without instantiating
 * anything; child i receives entry i.
 */
using UnityEngine;
using System.Collections;

public class MarketCoinStaticDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        IList marketCoins = MarketCoinDataProvider.GetMarketCoinlistDatas();
        for (int i = 0; i < marketCoins.Count; i++)
        {
            MarketCoinData coin = marketCoins[i] as MarketCoinData;
            // Needs at least six children; under each, the first child's child 0 is the price
            // label and its child 1 the amount label.
            GameObject go = transform.GetChild(i).gameObject;
            GameObject priceGo = go.transform.GetChild(0).GetChild(0).gameObject;
            GameObject valueGo = go.transform.GetChild(0).GetChild(1).gameObject;

            UILabel priceLable = priceGo.GetComponent<UILabel>();
            priceLable.text = coin.price.ToString();

            UILabel valueLable = valueGo.GetComponent<UILabel>();
            valueLable.text = "" + coin.value;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
