/*
 * Shows one card as a large framed view with its level, star row, frame colours and 3D character,
 * or an empty slot when the card id is -1. SetPersonalInfo stores the id in the GameObject name.
 * RefreshEvolutionBigCard parses that name back when the evolution notification arrives to decide
 * whether to redraw. MyClick, gated by canClick, opens the evolution list when the default card
 * has material cards and otherwise shows a popup. SetStar and SetPersonalInfo both write the
 * frameColor field.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class CardBigSelfControl : MonoBehaviour
{

    public CardBigSelfControl()
    {

    }

    /// <summary>
    /// Starts false, so MyClick does nothing until another script sets it.
    /// </summary>
    public bool canClick = false;
    /// <summary>
    /// Sprite name prefixes; SetPersonalInfo appends the frame colour and "se", e.g.
    /// "juese_biankuang_heng_" + "lan" + "se".
    /// </summary>
    private static string dengjiSpriteName = "juese_biankuang_dengji_";
    private static string guangjiaoSpriteName = "juese_biankuang_guangjiao_";
    private static string hengSpriteName = "juese_biankuang_heng_";
    private static string youxiaSpriteName = "juese_biankuang_youxia_";
    //card color
    private string frameColor;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_EVOLUTION_BIG_CARD);
    }

    /// <summary>
    /// 设置个人信息
    /// </summary>
    public void SetPersonalInfo(int cardID)
    {
        // RefreshEvolutionBigCard parses this name as the card id, so SetPersonalInfo must run
        // before that notification arrives.
        this.name = cardID.ToString();
        // Id -1 hides the card content (child 0) and shows the empty-slot child 1; nothing else is
        // refreshed.
        if (cardID == -1)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardID);
            JsonData characters = PlayerDataProvider.getPlayers();
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            
            //level
            transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = card.level.ToString();
            transform.GetChild(0).GetChild(1).gameObject.SetActive(true);

            //star
            SetStar(card.id);

            //frame
            if (card.topStar == 2)
            {
                frameColor = "bai";
            }
            else if (card.topStar == 3)
            {
                frameColor = "lv";
            }
            else if (card.topStar == 4)
            {
                frameColor = "lan";
            }
            else if (card.topStar == 5)
            {
                frameColor = "zi";
            }
            else
            {
                Debug.Log("Card quality error");
            }

            // In the frame node, children 0 to 3 are corners, 4 to 7 edges, 8 the level badge, and
            // 9 and 10 the line sprites; child 3 is swapped for the youxia sprite on four and five
            // stars.
            for (int i = 0; i < 4; i++)
            {
                transform.GetChild(0).GetChild (2).GetChild(i).GetComponent<UISprite>().spriteName = guangjiaoSpriteName + frameColor + "se";
            }
            for (int i = 4; i < 8; i++)
            {
                transform.GetChild(0).GetChild(2).GetChild(i).GetComponent<UISprite>().spriteName = hengSpriteName + frameColor + "se";
            }
            transform.GetChild(0).GetChild(2).GetChild(9).GetComponent<UISprite>().spriteName = "juesekuang_xin_" + frameColor ;
            transform.GetChild(0).GetChild(2).GetChild(10).GetComponent<UISprite>().spriteName = "juesekuang_xin_" + frameColor;
            transform.GetChild(0).GetChild(2).GetChild(8).GetComponent<UISprite>().spriteName = dengjiSpriteName + frameColor + "se";
            if (card.topStar == 4 || card.topStar == 5)  //LAN lan
            {
                transform.GetChild(0).GetChild(2).GetChild(3).GetComponent<UISprite>().spriteName = youxiaSpriteName + frameColor + "se";
            }

            //卡牌 3D模型
            if (transform.GetChild(0).GetChild(3).childCount != 0)
            {
                GameObject.Destroy(transform.GetChild(0).GetChild(3).GetChild(0).gameObject);
                transform.GetChild(0).GetChild(3).DetachChildren();
            }
            //characters3d
            string modelName = characters[card.characterId]["3dmodel"].ToString();
            GameObject card3d = (GameObject)Instantiate(Resources.Load("UI/Homepage/" + modelName));
            card3d.transform.parent = transform.GetChild(0).GetChild(3);
            card3d.transform.localPosition = Vector3.zero;
            card3d.transform.localScale = Vector3.one;

            GameObject newCharacter = (GameObject)Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/character" + card.characterId));
            newCharacter.transform.GetChild(0).gameObject.SetActive(false);		//Role
            newCharacter.transform.GetChild(2).gameObject.SetActive(false);
            // Parenting keeps the world pose, so the local position, rotation and scale are zeroed
            // afterwards to place the character at the shell's origin.
            newCharacter.transform.parent = card3d.transform.GetChild(0);
            newCharacter.transform.localPosition = Vector3.zero;
            newCharacter.transform.localEulerAngles = Vector3.zero;
            newCharacter.transform.localScale = Vector3.one;

            //rigs
            newCharacter.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
        }
    }

    /// <summary>
    /// Asks for the default card's evolution card ids twice, with the flag false and then true. A
    /// positive first count opens the evolution list. Otherwise the popup says the usable material
    /// is in use when the second count is positive, or that no identical character is available as
    /// material. The conditions cover every pair of counts, so exactly one branch runs.
    /// </summary>
    public void MyClick()
    {
        if (!canClick)
            return;
        Card defaultCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
        int evolutionLevelCount = ServiceFactory.SharedFactory.GetCardService().GetEvolutionCardIds(defaultCard, false).Count;
        int inUseCount = ServiceFactory.SharedFactory.GetCardService().GetEvolutionCardIds(defaultCard, true).Count;
        if (evolutionLevelCount > 0)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EVOLUTION_LIST_SHOW);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_DESTROY_START_EFFECT);
            //原问题：用户第一次点击后会弧光图片
            StartCoroutine(DelayRefresh());
        }
        else if (evolutionLevelCount == 0 && inUseCount > 0)
        {
            ConmonPop.passShowSimpleMessage(this, this.transform.position, "可用的突破材料正在使用中", false); 
        }
        else if (evolutionLevelCount == 0 && inUseCount == 0)
        {
            ConmonPop.passShowSimpleMessage(this, this.transform.position, "没有相同角色作为材料", false); 
        }

        
    }

    /// <summary>
    /// 设置卡牌等阶
    /// </summary>
    public void SetStar(int cardId)
    {
        Transform starpanel = transform.GetChild(0).GetChild(1);

        Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
        int topStar = card.topStar;
        int star = card.star;

        
        if (topStar > 5)
        {
            topStar = 5;
        }

        float offset = -1f;
        float starSizeX = 20f;
        if (starpanel.childCount > 0)
        {
            for (int i = 0; i < starpanel.childCount; i++)
            {
                GameObject ob = starpanel.GetChild(i).gameObject;
                Object.Destroy(ob);
            }
            starpanel.DetachChildren();
        }

        GameObject[] starsArray = new GameObject[topStar];
        // With topStar 5, width 20 and gap -1, the row starts at -(100 - 4)/2 = -48, and each star
        // works out to 19·i - 38, i.e. -38 to 38 in steps of 19.
        float starStartPositionX = 0.0f - ((topStar * starSizeX + (topStar - 1) * offset) / 2);

        for (int i = 0; i < topStar; i++)
        {
            starsArray[i] = (GameObject)Instantiate(Resources.Load("UI/Homepage/HomeStar"));
            starsArray[i].name = ("star" + i);
            float itemStartPositionX0 = ((starSizeX / 2) * (i + 1) + offset * i / 2);
            float itemStartPositionX1 = starStartPositionX + itemStartPositionX0 - (starSizeX / 2);

            starsArray[i].transform.parent = starpanel;

            starsArray[i].transform.localPosition = new Vector3(itemStartPositionX0 + itemStartPositionX1, 0f, 0f);
            starsArray[i].transform.localScale = Vector3.one;

            starsArray[i].transform.GetComponent<UISprite>().spriteName = "team_star";
        }

        // When star equals topStar every star stays full, and a star above topStar makes the loop
        // run zero times.
        if (star != topStar)
        {
            for (int i = star; i < topStar; i++)
            {
                if (topStar == 2)
                    frameColor = "bai";
                else if (topStar == 3)
                    frameColor = "lv";
                else if (topStar == 4)
                    frameColor = "lan";
                else if (topStar == 5)
                    frameColor = "zi";
                Debug.Log("xxxxxxxxxxxxxx== " + star + " " + "team_star_shadow_" + frameColor);
                starsArray[i].transform.GetComponent<UISprite>().spriteName = "team_star_shadow_" + frameColor + "se";

            }
        }
    }

    /// <summary>
    /// notif.data["cardID"] must hold a boxed int, since the cast unboxes and throws otherwise; the
    /// view redraws with the target card only when its own name is not the default card's id.
    /// </summary>
    public void RefreshEvolutionBigCard(Notification notif)
    {
        int targetCardId = (int)notif.data["cardID"];
        int defaultCardId = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
        int curCardId = int.Parse(this.transform.name);
        if (curCardId != defaultCardId)
            SetPersonalInfo(targetCardId);
    }

    //延迟刷新：目的是原问题：用户第一次点击后会弧光图片
    private IEnumerator DelayRefresh()
    {
        // Yielding null resumes on the next frame, so the list refresh is posted one frame after
        // the show notification.
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_EVOLUTION_LIST);
    }

}
