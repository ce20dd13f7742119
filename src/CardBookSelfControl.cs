/*
 * Fills one small book entry from the players JsonData with a name, icon, frame colour and star
 * sprite. On click it posts the player book show notification carrying its characterID, which
 * BookPageController turns into the detail panel. isCanClick gates the click.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class CardBookSelfControl : MonoBehaviour
{
    //角色的uid
    public int characterID = 0;
    public bool isCanClick = true;

    public CardBookSelfControl()
    {

    }
    private void Start()
    {
    }

    /// <summary>
    /// The id is stored before the -1 check, so an empty entry still posts -1 if clicked.
    /// </summary>
    public void RefreshBookData(int InputId, bool isFromRecruit)
    {
        this.characterID = InputId;
        if(InputId == -1)
            return;
        JsonData characters = PlayerDataProvider.getPlayers();
        int topStar = int.Parse(characters[characterID]["topStar"].ToString());

        // Values -100 and -99 from the data are treated as top star 3 and 4.
        if (topStar == -100)
        {
            topStar = 3;
        }
        if (topStar == -99)
        {
            topStar = 4;
        }

        transform.GetChild(0).GetComponent<UILabel>().text = characters[characterID]["name"].ToString();

        string Icon = characters[characterID]["image"].ToString();
        transform.GetChild(1).GetComponent<UISprite>().spriteName = Icon;

        RefresFrame(topStar);
        // The star sprite is "Star_" + topStar + "_" + a second number. Outside recruit both
        // numbers are topStar, so topStar 4 gives "Star_4_4". In recruit the second is
        // GetStartStarForStar's result, except for ids 11 and 12, which use topStar.
        int valueZero = ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(topStar);
        if (isFromRecruit)
        {
            if (InputId == 11 || InputId == 12)
            {
                valueZero = topStar;
            }
            transform.GetChild(4).GetComponent<UISprite>().spriteName = "Star_" + topStar + "_" + valueZero;
        }
        else
        {
            transform.GetChild(4).GetComponent<UISprite>().spriteName = "Star_" + topStar + "_" + topStar;
        }
        // MakePixelPerfect sizes the sprite to its source, then the 1.25 scale enlarges it; the z
        // scale of 0 flattens the node.
        transform.GetChild(4).GetComponent<UISprite>().MakePixelPerfect();
        transform.GetChild(4).localScale = new Vector3(1.25f, 1.25f, 0f);
    }

    public void ClickThis()
    {
        if (!isCanClick)
            return;

        Hashtable data = new Hashtable();
        data.Add("characterID", characterID);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PLAYER_BOOK_ACTIVE_SHOW, data);
    }

    /// <summary>
    /// Unlike the other frame code here, an unknown topStar logs a warning and falls back to "bai",
    /// so a sprite name is always built.
    /// </summary>
    private void RefresFrame(int topStar)
    {
        string frameColor = null;
        Transform framePanel = transform.GetChild(3);
        //刷新框架
        //card color          
        if (topStar == 2)
        {
            frameColor = "bai";
        }
        else if (topStar == 3)
        {
            frameColor = "lv";
        }
        else if (topStar == 4)
        {
            frameColor = "lan";
        }
        else if (topStar == 5)
        {
            frameColor = "zi";
        }
        else
        {
            Debug.LogWarning("Card TopStar error");
            frameColor = "bai";
        }

        framePanel.GetComponent<UISprite>().spriteName = "kuang_" + frameColor;
    }

    /// <summary>
    /// With topStar 3, width 14 and gap 2.2, the row starts at -(42 + 4.4)/2 = -23.2, and the stars
    /// land at 16.2·i - 16.2, i.e. -16.2, 0 and 16.2, at y = -3.
    /// </summary>
    private void RefreshStar(int topStar)
    {
        Transform starsBack = transform.GetChild(4);
        //offset为间隙
        float offset = 2.2f;
        //星星的宽度,用于修正从坐标中心计算时各个星星的坐标位置
        float starSizeX = 14f;
        //先清空child
        if (starsBack.childCount > 0)
        {
            for (int i = 0; i < starsBack.childCount; i++)
            {
                GameObject ob = starsBack.GetChild(i).gameObject;
                Object.Destroy(ob);
            }
            starsBack.DetachChildren();
        }

        //星星一共n个
        GameObject[] starsArray = new GameObject[topStar];
        //最左边一星星的x开始坐标
        float starStartPositionX = 0.0f - ((topStar * starSizeX + (topStar - 1) * offset) / 2);

        for (int i = 0; i < topStar; i++)
        {
            starsArray[i] = (GameObject)Instantiate(Resources.Load("UI/Player/star_Small"));
            starsArray[i].name = ("star" + i);
            float itemStartPositionX0 = ((starSizeX / 2) * (i + 1) + offset * i / 2);
            float itemStartPositionX1 = starStartPositionX + itemStartPositionX0 - (starSizeX / 2);

            starsArray[i].transform.parent = starsBack;

            starsArray[i].transform.localPosition = new Vector3(itemStartPositionX0 + itemStartPositionX1, -3f, 0f);
            starsArray[i].transform.localScale = Vector3.one;
        }
    }
}
