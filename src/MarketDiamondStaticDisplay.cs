/*
 * Writes diamond prices and counts into child items that already exist, in list order, without
 * creating prefabs.
 */
using UnityEngine;
using System.Collections;

public class MarketDiamondStaticDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        IList marketDiamonds = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
        for (int i = 0; i < marketDiamonds.Count; i++)
        {
            MarketDiamondData diamond = marketDiamonds[i] as MarketDiamondData;
            // Needs at least six children; under each, the first child's child 0 is the price
            // label and its child 1 the count label, which gets no X prefix here.
            GameObject go = transform.GetChild(i).gameObject;
            GameObject priceGo = go.transform.GetChild(0).GetChild(0).gameObject;
            GameObject valueGo = go.transform.GetChild(0).GetChild(1).gameObject;

            UILabel priceLable = priceGo.GetComponent<UILabel>();
            priceLable.text = diamond.price.ToString();

            UILabel valueLable = valueGo.GetComponent<UILabel>();
            valueLable.text = "" + diamond.value;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
