/*
 * Fills a book detail panel for a player character or a pet when notified, and hides it again.
 * Start registers for the player show and hide notifications and the pet show notification. The
 * player handler reads a characterID, activates child 0 and refreshes its labels, 3D model, star
 * row and frame; the pet handler does the same on child 1 from the pet service. Every widget is
 * reached by fixed child indices, so the order of the prefab hierarchy is part of the contract.
 */
using UnityEngine; 
using LitJson;

public class BookPageController : MonoBehaviour
{
    public BookPageController()
    {

    }

    void Start()
    {
        // CardBookSelfControl.ClickThis posts this notification with a Hashtable holding the
        // "characterID" key that PlayerBookActiveShow parses.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PLAYER_BOOK_ACTIVE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PLAYER_BOOK_ACTIVE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_BOOK_ACTIVE_SHOW);

    }

    /// <summary>
    /// characterID is used as an index into the players JsonData, so it must be a valid position
    /// there; numeric fields are read as text and parsed.
    /// </summary>
    private void RefreshPlayerBookInformation(int characterID)
    {
        // Under this node, child 0 is the name label, 1 the score label, 2 the model holder, 3 the
        // skill label, 4 the star row and 5 the frame.
        Transform bookTran = this.transform.GetChild(0).GetChild(0);

        JsonData character = PlayerDataProvider.getPlayers();
        int topStar = int.Parse(character[characterID]["topStar"].ToString());
        bookTran.GetChild(0).GetComponent<UILabel>().text = character[characterID]["name"].ToString();

        // The score uses the top star and the level GetTopLevelForStar returns for it; "f1" then
        // formats a multiplier of 1.96 as "2.0".
        int topLevel = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(topStar);
        float value = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(topStar, topLevel,characterID);
        bookTran.GetChild(1).GetComponent<UILabel>().text = value.ToString("f1");

        string modName = character[characterID]["3dmodel"].ToString();
        RefreshMod(characterID, modName, bookTran.GetChild(2));

        //star
        RefreshStar(topStar, bookTran.GetChild(4));

        //Frame
        RefresFrame(topStar, bookTran.GetChild(5));

        // Child 3's own text is blanked, and its child 2 shows the skill description from the
        // top-left, left-aligned.
        bookTran.GetChild(3).GetComponent<UILabel>().text = string.Empty;
        bookTran.GetChild(3).GetChild(2).GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        bookTran.GetChild(3).GetChild(2).GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        // string.Insert puts a line break after the first eight characters, so the description
        // must be at least eight characters long or Insert throws ArgumentOutOfRangeException.
        bookTran.GetChild(3).GetChild(2).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetSkillService().GetNowClicleCardSkillsDesInTujian(characterID).Insert(8, "\n");
    }

    private void PlayerBookActiveShow(Notification notif)
    {
        int characterID = int.Parse(notif.data["characterID"].ToString());
        this.transform.GetChild(0).gameObject.SetActive(true);
        RefreshPlayerBookInformation(characterID);
    }

    private void PlayerBookActiveHide()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }

    private void PlayerPetBookActiveHide()
    {
        this.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// When the panel already holds exactly topStar children, the row is kept as is; otherwise the
    /// old stars are destroyed and topStar new ones are centred on x = 0.
    /// </summary>
    private void RefreshStar(int topStar, Transform starPanel)
    {
        if (starPanel.transform.childCount == topStar)
            return;//offset为间隙
        float offset = 0f;
        float starSizeX = 24f;

        if (starPanel.childCount > 0)
        {
            for (int i = 0; i < starPanel.childCount; i++)
            {
                GameObject ob = starPanel.GetChild(i).gameObject;
                // Object.Destroy takes effect at the end of the frame, so childCount stays
                // constant and the loop visits every child.
                Object.Destroy(ob);
            }
            // DetachChildren removes the doomed stars from the panel at once, so the new stars are
            // its only children and the count check works on the next call.
            starPanel.DetachChildren();
        }

        GameObject[] starsArray = new GameObject[topStar];
        float starStartPositionX = 0.0f - ((topStar * starSizeX + (topStar - 1) * offset) / 2);

        for (int i = 0; i < topStar; i++)
        {
            starsArray[i] = (GameObject)Instantiate(Resources.Load("UI/Player/star_Player"));
            starsArray[i].name = ("star" + i);
            float itemStartPositionX0 = ((starSizeX / 2) * (i + 1) + offset * i / 2);
            float itemStartPositionX1 = starStartPositionX + itemStartPositionX0 - (starSizeX / 2);

            starsArray[i].transform.parent = starPanel;

            // With topStar 3, width 24 and no gap, the row starts at -(3·24)/2 = -36, and this sum
            // reduces to 24·i - 24, giving x = -24, 0 and 24.
            starsArray[i].transform.localPosition = new Vector3(itemStartPositionX0 + itemStartPositionX1, 0f, 0f);
            starsArray[i].transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Replaces the model under modPanel: the first child is removed, a shell prefab named by
    /// modName is added, and the character prefab for characterId is nested under the shell's first
    /// child.
    /// </summary>
    private void RefreshMod(int characterId, string modName, Transform modPanel)
    {
        if (modPanel.childCount != 0)
        {
            GameObject.Destroy(modPanel.GetChild(0).gameObject);
            modPanel.transform.DetachChildren();
        }
        //characters3d
        //3d模型
        GameObject card3d = (GameObject)Instantiate(Resources.Load("UI/Homepage/" + modName));
        card3d.transform.parent = modPanel;
        card3d.transform.localPosition = Vector3.zero;
        card3d.transform.localScale = Vector3.one;

        //加载卡牌动画
        GameObject newCharacter = (GameObject)Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/character" + characterId));
        //关闭模型中不需要显示的部分
        newCharacter.transform.GetChild(0).gameObject.SetActive(false);		//Role
        newCharacter.transform.GetChild(2).gameObject.SetActive(false);
        //设置为卡牌模型
        newCharacter.transform.parent = card3d.transform.GetChild(0);
        //坐标归零
        newCharacter.transform.localPosition = Vector3.zero;
        // Assigning transform.parent keeps the world pose, so the local position, rotation and
        // scale are reset to sit the character at the shell's origin.
        newCharacter.transform.localEulerAngles = Vector3.zero;
        newCharacter.transform.localScale = Vector3.one;

        //rigs
        newCharacter.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE); 
    }

    /// <summary>
    /// Maps topStar 2 to 5 onto a colour suffix for the sprite names; any other value only logs an
    /// error and leaves the suffix unset.
    /// </summary>
    private void RefresFrame(int topStar, Transform framePanel)
    {

        string frameColor = null;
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
            Debug.Log("Card quality error");
        }

        // Children 0 to 3 get the corner sprite, 4 to 7 the edge sprite, 8 and 9 a line sprite, 10
        // and 13 one side pattern and 11 and 12 the other. For topStar 3, child 5 becomes
        // "juese_biankuang_heng_lvse".
        for (int i = 0; i < framePanel.childCount; i++)
        {
            if (i < 4)  //man yi yu xian  左上 右上 左下 右下
                framePanel.GetChild(i).GetComponent<UISprite>().spriteName = "juese_biankuang_guangjiao_" + frameColor + "se";

            if (i >= 4 && i < 8)  //heng zhe xian
                framePanel.GetChild(i).GetComponent<UISprite>().spriteName = "juese_biankuang_heng_" + frameColor + "se";

            //上下 2 条颜色线
            if (i == 8 || i == 9)
                framePanel.GetChild(i).GetComponent<UISprite>().spriteName = "juesekuang_xin_" + frameColor;

            //左右 条形图案

            if (i == 10 || i == 13)
                framePanel.GetChild(i).GetComponent<UISprite>().spriteName = "juesekuang_xin1_" + frameColor;
            if (i == 11 || i == 12)
                framePanel.GetChild(i).GetComponent<UISprite>().spriteName = "juesekuang_xin2_" + frameColor;
        }
        // This runs after the loop, so on four and five stars it overrides the corner sprites of
        // children 0 and 1.
        if (topStar == 4 || topStar == 5)   //LAN、ZI
        {
            framePanel.GetChild(0).GetComponent<UISprite>().spriteName = "juese_biankuang_youxia_" + frameColor + "se";
            framePanel.GetChild(1).GetComponent<UISprite>().spriteName = "juese_biankuang_youxia_" + frameColor + "se";
        }
    }

    /// <summary>
    /// Reads "PetID" from the notification data, shows child 1 and fills its first child with the
    /// name, the quality and level multiplier, a fresh 3D model and a quality badge.
    /// </summary>
    public void PetBookActiveShow(Notification notif)
    {
        int petID = int.Parse(notif.data["PetID"].ToString());
        Transform petBook = this.transform.GetChild(1);
        petBook.gameObject.SetActive(true);
        petBook = petBook.GetChild(0);

        Pet pet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(petID);
        petBook.GetChild(0).GetComponent<UILabel>().text = pet.name;

        float value = ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(pet.quality,pet.level);
        petBook.GetChild(1).GetComponent<UILabel>().text = value.ToString("f1");

        //skill
        petBook.GetChild(1).GetChild(0).GetChild(0).GetComponent<UILabel>().text = string.Empty;

        if (petBook.GetChild(2).childCount != 0)
        {
            Destroy(petBook.GetChild(2).GetChild(0).gameObject);
            petBook.GetChild(2).DetachChildren();
        }

        GameObject book3d = (GameObject)Instantiate(Resources.Load("UI/Pet/PetFront"+pet.id));
        book3d.transform.parent = petBook.GetChild(2);
        book3d.transform.localScale = Vector3.one;
        book3d.transform.localPosition = Vector3.zero;

        GameObject modPet = (GameObject)Instantiate(Resources.Load("pets/" + pet.model));
        modPet.transform.parent = book3d.transform.GetChild(0);
        modPet.transform.localScale = Vector3.one;
        modPet.transform.localPosition = Vector3.zero;
        modPet.transform.localEulerAngles = Vector3.zero;

        modPet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 8;
        modPet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;

        // Quality 1 to 4 gives the suffix C, B, A or S, so quality 3 yields "chongwutujian_A"; any
        // other quality leaves the bare prefix on child 4.
        int quality = pet.quality;
        string qualityName = "chongwutujian_";
        if (quality == 1)
            qualityName = qualityName + "C";
        else if (quality == 2)
            qualityName = qualityName + "B";
        else if (quality == 3)
            qualityName = qualityName + "A";
        else if (quality == 4)
            qualityName = qualityName + "S";

        petBook.GetChild(4).GetComponent<UISprite>().spriteName = qualityName;
    }

    private void PetBookActiveHide()
    {
        this.transform.GetChild(1).gameObject.SetActive(false);
    }
}
