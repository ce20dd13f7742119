/*
 * Drives the tail page: it listens for show and hide notifications for the page, builds a
 * container prefab holding a two-column grid of tail cells, and fills a detail panel for the
 * selected tail with its name, level, score multiplier, skills and buy, upgrade or equip buttons.
 * The selected tail (currentTailId) is separate from the equipped tail, which the tail service
 * reports. Selection drives the detail panel, while the equipped tail drives the grid markers and
 * the starting scroll. Buy, Upgrade and Use change state through the tail and user-info services,
 * then call RefreshUI to redraw. RefreshUI and the grid lookups depend on the container and grid
 * that the show handler builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TailPageActiveController : MonoBehaviour
{
    public GameObject tailParticle;
    private ITailService tailService;
    private IGameDataService gameDataService;
    private GameObject tailScroll;
    private UIPanel tailUiPanel;
    private GameObject tailScrollGrid;
    /// <summary>
    /// Origin of the first grid cell. Cells fill two columns 95 units apart, and each row sits 100
    /// units lower, as laid out in CreateTail.
    /// </summary>
    private Vector3 initialPosition = new Vector3(260, 220, 0);
    private float tailIntervalX = 95;
    private float tailIntervalY = 100;
    /// <summary>
    /// Equip button and equipped marker positions for a bought tail at top level, where the upgrade
    /// button is hidden. The common pair below is used while the upgrade button still shows.
    /// </summary>
    private Vector3 maxLevelEquipButton = new Vector3(-191.5638f, -216.0681f, 0);
    private Vector3 commonEquipButton = new Vector3(-277.2006f, -227, 0);
    private Vector3 maxLevelEquiped = new Vector3(-109.4049f, -198.6992f, 0);
    private Vector3 commonEquiped = new Vector3(-198.4591f, -208.9f, 0);
    /// <summary>
    /// Tail shown in the detail panel. It stays -1 until Start picks the equipped tail or, when
    /// none is equipped, the first tail in the list.
    /// </summary>
    private int currentTailId = -1;
    private bool flame1 = true;
    public TailPageActiveController()
    {
    }
	// Use this for initialization
	void Start ()
    {
        // Registers for the tail page show and hide notifications. Each name is a navigation
        // prefix joined with the tail page step name.
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.TAIL_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.TAIL_PAGE.ToString());
        this.gameDataService = ServiceFactory.SharedFactory.GetGameDataService();
        this.tailService = ServiceFactory.SharedFactory.GetTailService();
        if (tailService.GetUsedTail()!= null)
        {
            currentTailId = tailService.GetUsedTail().id;
        } else
        {
            currentTailId = tailService.GetAllTails()[0].id;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void UiNavigationShowTAIL_PAGE()
    {
        // Clears any previous page. Destroy only takes effect at the end of the frame, so
        // DetachChildren is needed for the new container to become child 0 at once, which every
        // later GetChild(0) lookup relies on.
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
            transform.DetachChildren();
        }

        GameObject container = (GameObject)GameObject.Instantiate(Resources.Load("PagePrefab/TailPageContainer"));
        container.transform.parent = transform;
        container.transform.localScale = Vector3.one;
        container.transform.localPosition = Vector3.zero;

        // Order matters: CreateTail builds the grid cells that RefreshUI indexes, and ScrollList
        // then reads the same scroll view.
        this.tailParticle.SetActive(true);
        this.CreateTail();
        this.RefreshUI();
        this.ScrollList();
    }
    //列表滚动
    private void ScrollList()
    {
        // The scroll view is the container's second child, and its first child is the grid that
        // CreateTail fills.
        tailScroll = transform.GetChild(0).GetChild(1).gameObject;
        tailUiPanel = tailScroll.GetComponent<UIPanel>();
        IList<Tail> tails = tailService.GetAllTails();
        int currentTailCountOfList = 0;
        // With no tail equipped, usedId stays 0, so the list position stays 0 unless a tail has id
        // 0. The loop does not stop early, so the last match wins.
        float usedId = 0;
        if (tailService.GetUsedTail() != null)
        {
            usedId = tailService.GetUsedTail().id;
        }
        for (int i = 0; i < tails.Count; i++)
        {
            if (tails[i].id == usedId)
            {
                currentTailCountOfList = i;
            }
        }
        // The first twelve positions (six rows of two) are left unscrolled. Past that, the view
        // moves up by whole rows less 20 units: position 15 gives 15-12=3, then 3/2+1=2 rows, so
        // 100*2-20=180. Moving the panel up and its clip offset down by the same amount keeps the
        // clip area in place while the content scrolls.
        if (currentTailCountOfList > 11)
        {
            currentTailCountOfList = currentTailCountOfList - 12;
            int index = currentTailCountOfList / 2 + 1;
			float interval = tailIntervalY * index-20;
            this.tailScroll.transform.localPosition += new Vector3(0, interval, 0);
            this.tailUiPanel.clipOffset += new Vector2(0, -interval);
        }
    }
	
	public void UiNavigationHideTAIL_PAGE()
    {
        Destroy(transform.GetChild(0).gameObject);
        this.tailParticle.SetActive(false);
    }

    private void CreateTail()
    {
        IList<Tail> tails = tailService.GetAllTails();
        // The grid sits under the scroll view. Its old cells are destroyed and detached, so the
        // new cells take indices from 0 upward in tail list order, which RefreshUI relies on.
        tailScrollGrid = transform.GetChild(0).GetChild(1).GetChild(0).gameObject;
        // remove previous
        if (tailScrollGrid.transform.childCount > 0)
        {
            for (int i = 0; i < tailScrollGrid.transform.childCount; i++)
            {
                GameObject.Destroy(tailScrollGrid.transform.GetChild(i).gameObject);
            }
            tailScrollGrid.transform.DetachChildren();
        }
        for (int i = 0; i < tails.Count; i++)
        {
            // Each cell is named by its tail id. Position i=3 lands at x=260+1*95=355 and
            // y=220-1*100=120, the right column of the second row.
            GameObject child = (GameObject)GameObject.Instantiate(Resources.Load("UI/Tail/TailContainer"));
            child.name = tails[i].id.ToString();
            child.transform.parent = tailScrollGrid.transform;
            child.transform.localPosition = new Vector3(initialPosition.x + (i % 2) * tailIntervalX, initialPosition.y - (int)(i / 2) * tailIntervalY, initialPosition.z);
            child.transform.localScale = Vector3.one;
            UISprite tailImagecontroller = child.transform.GetChild(1).GetComponent<UISprite>();
            tailImagecontroller.spriteName = tails[i].image;
        }
        // Pads the grid to twelve cells with placeholders when there are fewer tails; with twelve
        // or more tails this loop does nothing. Placeholders lose their button and click
        // components so they cannot be picked, and they show only the last image child and the
        // child 5 marker.
        for (int i = tails.Count; i < 12; i++)
        {
            GameObject child = (GameObject)GameObject.Instantiate(Resources.Load("UI/Tail/TailContainer"));
            child.name = i.ToString();
            child.transform.parent = tailScrollGrid.transform;
            child.transform.localPosition = new Vector3(initialPosition.x + (i % 2) * tailIntervalX, initialPosition.y - (int)(i / 2) * tailIntervalY, initialPosition.z);
            child.transform.localScale = Vector3.one;
            GameObject.Destroy(child.transform.GetComponent<MyButton>());
            GameObject.Destroy(child.transform.GetComponent<tk2dUIItem>());
            GameObject.Destroy(child.transform.GetComponent<TailContainerButton>());
            child.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            child.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            child.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            child.transform.GetChild(1).gameObject.SetActive(false);
            child.transform.GetChild(3).gameObject.SetActive(false);
            child.transform.GetChild(4).gameObject.SetActive(false);
            // 显示 TBD
            child.transform.GetChild(5).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the detail panel for currentTailId and the markers on every tail cell. It first sets
    /// upgrade, buy, equip and equipped to visible and the top-level text to hidden. The purchase
    /// state below then turns off the parts that are not needed.
    /// </summary>
    private void RefreshUI()
    {
        GameObject child = transform.GetChild(0).gameObject;
        Tail tail = tailService.GetTail(currentTailId);
        Tail usedTail = tailService.GetUsedTail();

        UILabel name = child.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
        name.text = tail.name;
        UILabel description = child.transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
        description.text = tail.desc;
        //tail current level
        UILabel tailCurrentLevel = child.transform.GetChild(0).GetChild(6).GetComponent<UILabel>();
        tailCurrentLevel.text = tail.level.ToString();
        UILabel tailTopLevel = child.transform.GetChild(0).GetChild(7).GetComponent<UILabel>();
        tailTopLevel.text = "/" + tail.topLevel.ToString();
        GameObject upgrade = child.transform.GetChild(0).GetChild(3).gameObject;
        upgrade.SetActive(true);

        GameObject buy = child.transform.GetChild(0).GetChild(4).gameObject;
        buy.SetActive(true);
        GameObject equip = child.transform.GetChild(0).GetChild(5).gameObject;
        GameObject equiped = child.transform.GetChild(0).GetChild(2).gameObject;
        equip.SetActive(true);
        equiped.SetActive(true);


        GameObject lastText = child.transform.GetChild(0).GetChild(11).gameObject;
        lastText.SetActive(false);
        // tail descriptoin
        UILabel tailDescription = child.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0).GetComponent<UILabel>();

        //add new tail image
        Transform parentTransform = child.transform.GetChild(0).GetChild(12).GetChild(0).GetChild(0).GetChild(0).GetChild(1);
        // Swaps the preview model. The previous model under this holder is destroyed, and the
        // prefab for this tail id is loaded from the tails resource folder.
        if (parentTransform.transform.childCount > 0)
        {
            GameObject.Destroy(parentTransform.transform.GetChild(0).gameObject);
        }
        GameObject newTailObject = (GameObject)GameObject.Instantiate(Resources.Load("tails/UI_tail" + tail.id));
        newTailObject.transform.parent = parentTransform;
        newTailObject.transform.localScale = Vector3.one;
        newTailObject.transform.localPosition = Vector3.zero;
        newTailObject.transform.localEulerAngles = Vector3.zero;

        if (tail.isBought)
        {
            buy.SetActive(false);
            if (usedTail != null && tail.id == usedTail.id)
            {
                equip.SetActive(false);
                equiped.SetActive(true);
            }
            else
            {
                equip.SetActive(true);
                equiped.SetActive(false);
            }
            // At top level the upgrade button is hidden and its text shown instead, so the equip
            // button and equipped marker move to the max-level positions.
            if (tail.level == tail.topLevel)
            {
                upgrade.SetActive(false);
                lastText.SetActive(true);
                // set new equip and equiped positions
                equip.transform.localPosition = maxLevelEquipButton;
                equiped.transform.localPosition = maxLevelEquiped;
            }
            else
            {
                //set new equip and equiped positions
                equip.transform.localPosition = commonEquipButton;
                equiped.transform.localPosition = commonEquiped;
                // The upgrade cost and the preview multiplier use level + 1, the level an upgrade
                // would reach. Upgrade passes the same arguments, so the price shown matches the
                // price charged. A cost type other than coin or diamond leaves the icon sprite
                // unchanged.
                int upgradeCost = gameDataService.GetCostForNextTailLevel(tail.topLevel, tail.level + 1);
                string upgradeCostType = gameDataService.GetCostTypeForNextTailLevel(tail.topLevel, tail.level + 1);
                UILabel tailUpgradeCost = upgrade.transform.GetChild(1).GetComponentInChildren<UILabel>();
                tailUpgradeCost.text = upgradeCost.ToString();
                if (upgradeCostType == GlobalConstant.COIN_TYPE)
                {
                    upgrade.transform.GetChild(2).GetComponent<UISprite>().spriteName = "jinbi";
                }
                else if (upgradeCostType == GlobalConstant.DIAMOND_TYPE)
                {
                    upgrade.transform.GetChild(2).GetComponent<UISprite>().spriteName = "baoshi";

                }
                // Format "f1" gives one decimal place, so a value of 1.5 shows as x1.5.
                tailDescription.text = "x" + gameDataService.GetTailScoreMultiplyValue(tail.topLevel, tail.level + 1).ToString("f1");
            }
        }
        else
        {
            // An unbought tail is priced at its current level, not level + 1, which matches Buy.
            // Only the buy button stays visible.
            int cost = gameDataService.GetCostForNextTailLevel(tail.topLevel, tail.level);
            string costType = gameDataService.GetCostTypeForNextTailLevel(tail.topLevel, tail.level);
            buy.transform.GetChild(0).GetComponent<UILabel>().text = cost.ToString();
            if (costType == GlobalConstant.COIN_TYPE)
            {
                buy.transform.GetChild(1).GetComponent<UISprite>().spriteName = "jinbi";
            }
            else if (costType == GlobalConstant.DIAMOND_TYPE)
            {
                buy.transform.GetChild(1).GetComponent<UISprite>().spriteName = "baoshi";
            }
            upgrade.SetActive(false);
            equip.SetActive(false);
            equiped.SetActive(false);
        }

        UILabel multiplierValue = child.transform.GetChild(0).GetChild(8).GetChild(0).GetComponent<UILabel>();
        // Shows the multiplier for the current level, whether or not the tail is bought.
        multiplierValue.text = gameDataService.GetTailScoreMultiplyValue(tail.topLevel, tail.level).ToString("f1");


        //New skills
        UILabel newSkillLable = child.transform.GetChild(0).GetChild(9).GetComponent<UILabel>();
        string description2 = ServiceFactory.SharedFactory.GetSkillService().GetTailSkillsDescription(tail.id);
        newSkillLable.text = description2;
        // A left pivot and a fixed position make the skill text start at the same point whatever
        // its length.
        newSkillLable.pivot = UIWidget.Pivot.Left;
        newSkillLable.transform.localPosition = new Vector3(-161, -90, 0);
        GameObject newSkillIcon = child.transform.GetChild(0).GetChild(10).gameObject;
        newSkillIcon.SetActive(false);


        IList<Tail> tails = tailService.GetAllTails();

        // Grid cell i belongs to tail i because CreateTail added the cells in list order, before
        // any placeholders. Child 0 or 1 of the image holder and the check mark show whether the
        // cell's tail is equipped. Child 4 marks the selected tail, and child 5 shows for tails
        // not bought.
        for (int i = 0; i < tails.Count; i++)
        {
            GameObject child1 = tailScrollGrid.transform.GetChild(i).gameObject;
            GameObject checkGo = child1.transform.GetChild(3).gameObject;
            GameObject imageParentGo = child1.transform.GetChild(0).gameObject;
            if (usedTail != null && usedTail.id == tails[i].id)
            {
                imageParentGo.transform.GetChild(0).gameObject.SetActive(true);
                imageParentGo.transform.GetChild(1).gameObject.SetActive(false);
                checkGo.SetActive(true);
            }
            else
            {
                imageParentGo.transform.GetChild(0).gameObject.SetActive(false);
                imageParentGo.transform.GetChild(1).gameObject.SetActive(true);
                checkGo.SetActive(false);
            }
            GameObject redDot = child1.transform.GetChild(4).gameObject;
            if (tails[i].id == currentTailId)
            {
                redDot.SetActive(true);
            }
            else
            {
                redDot.SetActive(false);
            }
            GameObject notHaveGo = child1.transform.GetChild(5).gameObject;
            if (tails[i].isBought)
            {
                notHaveGo.SetActive(false);
            }
            else
            {
                notHaveGo.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Plays a two-second effect attached to the multiplier area of the detail panel, the same
    /// child 8 whose label RefreshUI sets, then destroys it.
    /// </summary>
    IEnumerator OpenTexiao()
    {
        GameObject renwushutexiao = (GameObject)GameObject.Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
        renwushutexiao.transform.parent = transform.GetChild(0).GetChild(0).GetChild(8).transform;
        renwushutexiao.transform.localScale = Vector3.one;
        renwushutexiao.transform.localPosition = new Vector3(38.8f, -39.79192f, -280f);
        yield return new WaitForSeconds(2f);
        Destroy(renwushutexiao);
    }

    /// <summary>
    /// Changes only which tail the detail panel shows; the equipped tail stays as it is.
    /// </summary>
    public void ShowTail(int tailId)
    {
        this.currentTailId = tailId;
        this.RefreshUI();
    }

    /// <summary>
    /// Plays a two-second effect attached to the page container; it starts on each successful
    /// upgrade.
    /// </summary>
    IEnumerator OpenLevelUpTexiao()
    {
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/paopaoshengji"));
        texiao.transform.parent = transform.GetChild(0).transform;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(2);
        Destroy(texiao);
    }
    /// <summary>
    /// Upgrade the tail
    /// </summary>
    public void Upgrade()
	{
		// Does nothing for a tail already at top level.
		Tail tail = tailService.GetTail (currentTailId);
		if (tail.level == tail.topLevel) {
			return;
		}
		// Charges the same level + 1 price that RefreshUI shows. With 500 coins and a cost of 300,
		// 300 coins are taken, the tail gains a level and the panel redraws. If the player is
		// short, a shortage notification is posted instead. The count refresh notification goes
		// out either way, and a cost type other than coin or diamond makes the method do nothing.
		int upgradeCost = gameDataService.GetCostForNextTailLevel (tail.topLevel,tail.level + 1);
		string upgradeCostType = gameDataService.GetCostTypeForNextTailLevel (tail.topLevel, tail.level + 1);
		if (upgradeCostType == GlobalConstant.COIN_TYPE) {
			int coinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount ();
			if (coinCount >= upgradeCost) {
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount (-upgradeCost);
				// UpgradeTail runs before RefreshUI, so the redraw shows the new level and the
				// next price.
				tailService.UpgradeTail (currentTailId);
                    StartCoroutine(OpenLevelUpTexiao());
					RefreshUI ();
                UIAudioController.sharedUIAudio().petAndTailUpgradeAudio.Play();
                    StartCoroutine(OpenTexiao());
			} else {
				NotificationCenter.DefaultCenter.PostNotification (this, (NotificationConstant.UI_COIN_SHORTAGE));
			}
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_COIN_COUNT);
		} else if (upgradeCostType == GlobalConstant.DIAMOND_TYPE) {
			int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount ();
			if (diamondCount >= upgradeCost) {
				ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount (-upgradeCost);
				tailService.UpgradeTail (currentTailId);
					StartCoroutine(OpenLevelUpTexiao());
					RefreshUI ();
                    UIAudioController.sharedUIAudio().petAndTailUpgradeAudio.Play();
                    StartCoroutine(OpenTexiao());
			} else {
				NotificationCenter.DefaultCenter.PostNotification (this, (NotificationConstant.UI_DIAMOND_SHORTAGE));
			}
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
		}
	}
    /// <summary>
    /// Buy the tail
    /// </summary>
    public void Buy()
    {
        // Price and currency come from the tail's current level, as on the buy button label. On
        // success the coins or diamonds are taken before BuyTail, and RefreshUI then hides the buy
        // button and shows equip.
        Tail tail = tailService.GetTail(currentTailId);
        int cost = gameDataService.GetCostForNextTailLevel(tail.topLevel, tail.level);
        string costType = gameDataService.GetCostTypeForNextTailLevel(tail.topLevel, tail.level);
        if (costType == GlobalConstant.COIN_TYPE)
        {
            int coinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
            if (coinCount >= cost)
            {
                ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-cost);
                tailService.BuyTail(currentTailId);
                RefreshUI();
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        }
        else if (costType == GlobalConstant.DIAMOND_TYPE)
        {
            int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
            if (diamondCount >= cost)
            {
                ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-cost);
                tailService.BuyTail(currentTailId);
                RefreshUI();
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
        }

    }
    /// <summary>
    /// Use the tail
    /// </summary>
    public void Use()
    {
        // Equips the selected tail. RefreshUI then moves the equipped marker, the grid check mark
        // and the equip button state to it.
        this.tailService.UseTail(currentTailId);
        this.RefreshUI();
    }
}
