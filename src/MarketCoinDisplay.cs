using UnityEngine;
using System.Collections;

public class MarketCoinDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Each prefab instance is created but never parented or positioned, so it stays at the
        // scene root.
        IList marketCoins = MarketCoinDataProvider.GetMarketCoinlistDatas();
        for (int i = 0; i < marketCoins.Count; i++)
        {
            MarketCoinData coin = marketCoins[i] as MarketCoinData;
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/MarketCoin"));

            // Find throws a null reference if the prefab lacks a child with exactly this name.
            GameObject icon = go.transform.Find("CoinIcon").gameObject;
            GameObject price = go.transform.Find("CoinPrice").gameObject;
            GameObject value = go.transform.Find("CoinValue").gameObject;

            UISprite sprite = icon.GetComponent<UISprite>();
            sprite.spriteName = coin.icon;

            UILabel priceLable = price.GetComponent<UILabel>();
            priceLable.text = coin.price.ToString();

            UILabel valueLable = value.GetComponent<UILabel>();
            valueLable.text = "" + coin.value;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
