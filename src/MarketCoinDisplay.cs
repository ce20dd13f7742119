/*
 * Fills this panel with one MarketCoin prefab per entry from MarketCoinDataProvider, writes each
 * entry's sprite name, price and amount into named children, then asks the UIGrid to lay the items
 * out.
 */
using UnityEngine;
using System.Collections;

public class MarketCoinDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Each prefab instance is created and parented under this panel.
        IList marketCoins = MarketCoinDataProvider.GetMarketCoinlistDatas();
        for (int i = 0; i < marketCoins.Count; i++)
        {
            MarketCoinData coin = marketCoins[i] as MarketCoinData;
            // Resources.Load takes a path under a Resources folder, and the cast requires that
            // asset to be a GameObject prefab.
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/MarketCoin"));
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.layer = gameObject.layer;

            GameObject icon = go.transform.Find("CoinIcon").gameObject;
            GameObject price = go.transform.Find("CoinPrice").gameObject;
            // Find returns null if the prefab lacks one of these children, and .gameObject then
            // throws.
            GameObject value = go.transform.Find("CoinValue").gameObject;

            UISprite sprite = icon.GetComponent<UISprite>();
            sprite.spriteName = coin.icon;

            UILabel priceLable = price.GetComponent<UILabel>();
            priceLable.text = coin.price.ToString();

            UILabel valueLable = value.GetComponent<UILabel>();
            valueLable.text = "" + coin.value;
        }

        // Layout runs once after all items exist; without a UIGrid the items stay stacked at the
        // origin set above.
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
