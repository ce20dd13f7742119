/*
 * Drives the pet detail panel. It reads the centered pet, the equipped pet and game data through
 * the ServiceFactory services, and writes them into fixed child slots of this transform by index.
 * RefreshPetInformation rebuilds the labels, sprites, buttons and 3D preview. PetUpdate spends
 * coins to level the pet and posts UI_PET_REFRESH_INFO, the notification Awake registers this
 * object for. UsePet swaps the equipped markers in the bag and then refreshes directly. The child
 * order of the panel is a contract: moving a child changes what each index points at.
 */
using System.Collections;
using UnityEngine;

public class PetPageInfo : MonoBehaviour
{
    /// <summary>
    /// Local positions for the equip and equipped buttons. The max-level pair sits further right
    /// because the level-up button and next-level label are hidden then; for example, the equip
    /// button moves from x -275.38 to -195.53.
    /// </summary>
    Vector3 maxLevelEquipButton = new Vector3(-195.5304f, -358.91f, -100f);
    Vector3 commonEquipButton = new Vector3(-275.3814f, -358.91f, -100f); 
    Vector3 maxLevelEquiped = new Vector3(-111.3788f, -342.0613f, 0f);
    Vector3 commonEquiped = new Vector3(-195.5304f, -342.0613f, 0f);
   

    void Awake()
    {
        // Each effect is added under child 14 only if no child of that name exists yet, so running
        // Awake again on the same hierarchy does not stack duplicates. The instances are renamed
        // because Instantiate appends "(Clone)", and the lookup would otherwise never match.
        if (transform.GetChild(14).FindChild("buyPetIconContioner")==null)
        {
            //添加格子上飘蛋白图标的特效
            GameObject tupiaogezi = (GameObject)Instantiate(Resources.Load("particles/buyPetIconContioner"));
            tupiaogezi.name = "buyPetIconContioner";
            tupiaogezi.transform.parent = transform.GetChild(14).transform;
            tupiaogezi.transform.localScale = Vector3.one;
            tupiaogezi.transform.localPosition = new Vector3(-62f, 22f, 0f);
        }
        if (transform.GetChild(14).FindChild("chongwutubiaolizi")==null)
        {
            //添加格子上飘蛋石的特效
            GameObject tupiaogezi1 = (GameObject)Instantiate(Resources.Load("particles/chongwutubiaolizi"));
            tupiaogezi1.name = "chongwutubiaolizi";
            tupiaogezi1.transform.parent = transform.GetChild(14).transform;
            tupiaogezi1.transform.localScale = Vector3.one;
            tupiaogezi1.transform.localPosition = Vector3.zero;
        }
        
        // Registers for UI_PET_REFRESH_INFO, which PetUpdate posts after a successful upgrade.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_REFRESH_INFO);
    }
    void Update()
    {

    }
    /// <summary>
    /// Shows the glow under child 0, the parent of the bonus label, for two seconds and then
    /// destroys it.
    /// </summary>
    IEnumerator OpenTexiao()//再某个物体下面添加一个buff状态的特效2秒后删除 特效对象 Resources特效名字
    {
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
        texiao.transform.parent = transform.GetChild(0).transform;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = new Vector3(0f, -34.39327f, -370f);
        yield return new WaitForSeconds(2f);
        Destroy(texiao);
    }
    /// <summary>
    /// Reads the centered pet fresh on every call. The toggled children are reset to the non-max
    /// layout before the max-level branch runs, so repeated calls leave nothing over from the
    /// previous pet.
    /// </summary>
    public void RefreshPetInformation()//此方法执行后 就表示 Pet信息肯定已经改动过了
    {
        Pet petInCenter = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();//拿到出战中的宠物
        Pet equiedPet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();//拿到已出战的宠物
        float factor = ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(petInCenter.quality, petInCenter.level);
        //计算分数加成
        transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = factor.ToString("f1");//刷新 分数加成
        string chongwuming = petInCenter.name;
        transform.GetChild(1).GetComponent<UILabel>().text = chongwuming;//刷新 宠物名称
        // Shows the level as current over the cap for the pet's quality, for example 3/10.
        transform.GetChild(2).GetComponent<UILabel>().text = petInCenter.level + "/" + ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(petInCenter.quality);//刷新 宠物级别
        transform.GetChild(3).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetSkillService().GetNowPetSkillsDes(petInCenter.id);//刷新 宠物技能
        transform.GetChild(3).GetChild(0).gameObject.SetActive(false);
        // Quality 1 to 4 maps to the letters C, B, A, S. Any other value logs an error and leaves
        // the tier null, so the stamp and pedestal sprite names end right after the underscore.
        string chongwutier = null;
        if (petInCenter.quality == 1)
        {
            chongwutier = "C";
        }
        else if (petInCenter.quality == 2)
        {
            chongwutier = "B";
        }
        else if (petInCenter.quality == 3)
        {
            chongwutier = "A";
        }
        else if (petInCenter.quality == 4)
        {
            chongwutier = "S";
        }
        else
        {
            Debug.LogError(petInCenter.quality.ToString()+" Out of range");
        }
        transform.GetChild(4).GetComponent<UISprite>().spriteName = "chongwutujian_" + chongwutier;//刷新 宠物图章
        GameObject nextLevel = transform.GetChild(7).gameObject;
        GameObject levelUpButton = transform.GetChild(8).gameObject;
        GameObject equipButton = transform.GetChild(9).gameObject;
        GameObject equipedButton = transform.GetChild(10).gameObject;
        GameObject nextLevelMax = transform.GetChild(12).gameObject;
        // These three always start in the non-max state; the max-level branch below flips them.
        nextLevel.SetActive(true);
        levelUpButton.SetActive(true);
        nextLevelMax.SetActive(false);
        // equiedPet is null when nothing is equipped; the id comparison is then skipped and the
        // equip button shows.
        if (equiedPet != null && petInCenter.id == equiedPet.id)
        {
            equipButton.SetActive(false);
            equipedButton.SetActive(true);
        }
        else
        {
            equipButton.SetActive(true);
            equipedButton.SetActive(false);
        }

        

        int maxLevelForCurrentPet = ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(petInCenter.quality);
        // Compared with ==, so only a level exactly at the cap takes the max-level layout.
        if (petInCenter.level == maxLevelForCurrentPet)//满级
        {
            nextLevel.SetActive(false);
            levelUpButton.SetActive(false);
            nextLevelMax.SetActive(true);
            equipButton.transform.localPosition = maxLevelEquipButton;
            equipedButton.transform.localPosition = maxLevelEquiped;
        }
        else//未满级
        {
            equipButton.transform.localPosition = commonEquipButton;
            equipedButton.transform.localPosition = commonEquiped;
            // Previews the bonus one level up, so a pet at level 4 looks up the multiplier for
            // level 5.
            float nextFactor = ServiceFactory.SharedFactory.GetGameDataService().GetPetScoreMultiplier(petInCenter.quality, petInCenter.level + 1);//计算分数加成
            nextLevel.GetComponent<UILabel>().text = "分数加成 x" + nextFactor.ToString("f1");//刷新 升级后的分数加成

            levelUpButton.transform.GetChild(0).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetGameDataService().GetCostOfUpgradePet(petInCenter.quality, petInCenter.level).ToString();//刷新 升级费用
            // The cost type picks the currency icon. A type other than the two handled leaves
            // whatever sprite was set before.
            string upgradeType= ServiceFactory.SharedFactory.GetGameDataService().GetCostTypeOfUpgradePet(petInCenter.quality, petInCenter.level);
            //刷新升级图标种类
            if (upgradeType == "d010")
            {
                levelUpButton.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconCoin";
            }
            else if(upgradeType == "d011")
            {
                levelUpButton.transform.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
            }
        }
        transform.GetChild(11).GetComponent<UILabel>().text = petInCenter.desc;//刷新 宠物描述
        transform.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "chongwutujian_mutai_" + chongwutier;//刷新 宠物木台
        

        int lastSelectID = -1;//基础值
        if (GeneralControler.lastSelectPetID != -1)
        {
            lastSelectID =ServiceFactory.SharedFactory.GetPetDataService().GetPet(GeneralControler.lastSelectPetID).id;
        }
        // Only the first child is destroyed. Destroy takes effect at the end of the frame, so the
        // old preview still sits under child 6 while the new one is added.
        if (transform.GetChild(6).childCount != 0)
        {
            //如果 宠物预览容器中有子级 
            Destroy(transform.GetChild(6).GetChild(0).gameObject);//删除子级
        }
        //根据宠物的不同 预览不同的容器
        GameObject tempPetFontPage = (GameObject)Instantiate(Resources.Load("UI/Pet/PetFront" + petInCenter.id));
        // The front page prefab is chosen per pet id, so id 3 loads UI/Pet/PetFront3. The model is
        // then parented under its first child.
        tempPetFontPage.transform.parent = transform.GetChild(6);
        tempPetFontPage.transform.localScale = Vector3.one;
        tempPetFontPage.transform.localPosition = Vector3.zero;
        //在前面实例化的petFrontPage下的第一位子节点下创建对应的宠物预览对象
        GameObject tempPet = (GameObject)Instantiate(Resources.Load("pets/" + petInCenter.model));
        tempPet.transform.parent = tempPetFontPage.transform.GetChild(0);
        tempPet.transform.localScale = Vector3.one;
        tempPet.transform.localPosition = Vector3.zero;
        tempPet.transform.localEulerAngles = Vector3.zero;

        // The path depth is fixed, so every pet model prefab needs two children at this nesting or
        // GetChild throws.
        tempPet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.layer = 8;//层值改为8 和UI相机显示层一样
        tempPet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;//层值改为8 和UI相机显示层一样
        
    }
    /// <summary>
    /// Levels the centered pet only when it is below the cap and the coin count covers the cost. At
    /// the cap it only logs. When coins fall short it posts UI_COIN_SHORTAGE and changes nothing.
    /// </summary>
    public void PetUpdate()//升级按钮绑定事件后才能启用
    {
        Pet petInCenter = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();//拿到出战中的宠物
        int maxLevelForCurrentPet = ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(petInCenter.quality);
        if (petInCenter.level==maxLevelForCurrentPet)
        {
            Debug.Log("满了满了");
            return;
        }
        int playerCoinHaveNow = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();//玩家已拥有的金币
        int costForUpgrade = ServiceFactory.SharedFactory.GetGameDataService().GetCostOfUpgradePet(petInCenter.quality,petInCenter.level);//数据提供接口 获取升级此宠物需要的金钱
        // Equal coins suffice: 500 coins against a cost of 500 leaves 0.
        if (playerCoinHaveNow >= costForUpgrade)
        {
            //游戏内升级 金币消耗
            ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-costForUpgrade);
            // The cost is removed as a negative add, then listeners are told to redraw the coin
            // count.
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
          
           


            //升级宠物
            ServiceFactory.SharedFactory.GetPetDataService().UpgradePet(petInCenter.id);
            // Posted after UpgradePet, so a listener that refreshes the panel reads the new level.
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_INFO);//通知刷新宠物UI
            // Two effects run at once: the level-up burst under this panel's parent and the glow
            // under child 0.
            StartCoroutine(OpenLevelUpTexiao());
            UIAudioController.sharedUIAudio().petAndTailUpgradeAudio.Play();
            StartCoroutine(OpenTexiao());
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
            //资源不足提示 
        }
    }
    /// <summary>
    /// Spawns the level-up effect on the parent rather than on this transform, then removes it
    /// after two seconds.
    /// </summary>
    IEnumerator OpenLevelUpTexiao()
    {
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/paopaoshengji"));
        texiao.transform.parent = transform.parent;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(2f);
        Destroy(texiao);
    }
    /// <summary>
    /// Makes the centered pet the equipped one. The previous pet's bag button gets its first marker
    /// hidden, its second shown and child 3 hidden, and the new pet's button gets the reverse.
    /// </summary>
    public void UsePet()
    {
        Pet lastUsedPet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();//拿到已出战的宠物
        // Skipped when no pet was equipped before.
        if(lastUsedPet!=null)
        {
            GameObject lastUsedButton = PetPageBag.IdToGameObject[lastUsedPet.id];
            lastUsedButton.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            lastUsedButton.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            lastUsedButton.transform.GetChild(3).gameObject.SetActive(false);
            
        }
        Pet petInCenter = ServiceFactory.SharedFactory.GetPetDataService().GetDefaultPet();//拿到出战中的宠物
        GameObject usedButton = PetPageBag.IdToGameObject[petInCenter.id];
        usedButton.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        usedButton.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        usedButton.transform.GetChild(3).gameObject.SetActive(true);
       
        
        
        // The service records the new equipped pet before RefreshPetInformation, because the
        // refresh reads GetUsedPet to choose between the equip and equipped buttons.
        ServiceFactory.SharedFactory.GetPetDataService().UsePet(petInCenter.id);
        RefreshPetInformation();
        
    }
}
