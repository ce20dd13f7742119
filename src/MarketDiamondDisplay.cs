/*
 * Instantiates one MarketDiamond prefab per entry from MarketDiamondDataProvider and sets its
 * name, icon, price and count. It then parents the item under this object and flags the UIGrid to
 * rearrange the children.
 */
using UnityEngine;
using System.Collections;

public class MarketDiamondDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debug.LogError("aaaaaaaaaa");
        IList marketDiamonds = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
        for (int i = 0; i < marketDiamonds.Count; i++)
        {
            MarketDiamondData diamond = marketDiamonds[i] as MarketDiamondData;
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/MarketDiamond"));

            GameObject name = go.transform.Find("DiamondName").gameObject;
            GameObject icon = go.transform.Find("DiamondIcon").gameObject;
            GameObject price = go.transform.Find("DiamondPrice").gameObject;
            // Lookups are by name, so the prefab must contain all four of these children;
            // otherwise .gameObject throws.
            GameObject value = go.transform.Find("DiamondValue").gameObject;

            UILabel nameLable = name.GetComponent<UILabel>();
            nameLable.text = diamond.name;

            UISprite sprite = icon.GetComponent<UISprite>();
            sprite.spriteName = diamond.icon;

            UILabel priceLable = price.GetComponent<UILabel>();
            priceLable.text = diamond.price.ToString();

            UILabel valueLable = value.GetComponent<UILabel>();
            // A value of 68 shows as "X  68", with two spaces after the X.
            valueLable.text = "X  " + diamond.value;
            go.name = i.ToString();
            go.transform.parent = gameObject.transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = Vector3.zero;

            UIGrid uigrid = gameObject.GetComponent<UIGrid>();
            // repositionNow asks the grid to lay out on a later update rather than at once; this
            // needs a UIGrid on this object.
            uigrid.repositionNow = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
