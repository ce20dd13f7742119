/*
 * Lays out the pet book cards each time the pet book page is shown, and removes them when it is
 * hidden. Start registers for the show and hide notifications for PET_BOOK_PAGE and groups the
 * star arrays in a fixed order. The show handler replaces any old content with a new container
 * prefab, then SortBooks places the cards in a grid and gives each one a pet id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//此脚本用于在图鉴页面初始化卡片位置
public class PetBookPageActiveController : MonoBehaviour
{
	GameObject homepage;
    //每行卡片中心 Y坐标
    private const float lineTopY = 420.0f;
    //每行 Y坐标差
    private const float lineSpaceY = 250.0f;
    //每行4张卡片
    private const int lineNumber = 4;

    //位置信息
    private Vector3 cardInitialPosition = new Vector3(-180, -225, 0);
    private const float cardSpaceY = 160.0f;
    private const float cardSpaceX = 130.0f;

    /// <summary>
    /// These arrays go into petIdList in order from star5 to star2, so group 0 reads star5 and
    /// group 3 reads star2. Each array needs an entry for every card placed in its group.
    /// </summary>
    public int[] star5;
    public int[] star4;
    public int[] star3;
    public int[] star2;

    private IList<int[]> petIdList;

	void Start () 
    {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PET_BOOK_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PET_BOOK_PAGE.ToString());
		homepage = GameObject.Find("HomePage");
        petIdList = new List<int[]>();
        petIdList.Add(star5);
        petIdList.Add(star4);
        petIdList.Add(star3);
        petIdList.Add(star2);
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void UiNavigationShowPET_BOOK_PAGE()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
                Destroy(transform.GetChild(i).gameObject);
            // Destroy only takes effect at the end of the frame, so DetachChildren takes the old
            // children out of the hierarchy now. Without it, GetChild(0) in SortBooks would still
            // find the old container.
            transform.DetachChildren();
        }
        GameObject PetBookPageContainerInstance = Instantiate(Resources.Load("PagePrefab/PetBookContainer")) as GameObject;
        PetBookPageContainerInstance.transform.parent = transform;
        PetBookPageContainerInstance.transform.localScale = Vector3.one;
        PetBookPageContainerInstance.transform.localPosition = Vector3.zero;
        SortBooks();
    }

    public void UiNavigationHidePET_BOOK_PAGE()
    {
        // This expects the container to exist as child 0.
        Destroy(transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// 排列图鉴位置
    /// </summary>
    private void SortBooks()
    {
        // Goes down the first child three times, from the container to the node that holds one
        // child per star group.
        Transform children = transform.GetChild(0).GetChild(0).GetChild(0);
        for (int rowIndex = 0; rowIndex < children.childCount; rowIndex++)
        {
            // The last child of each group is skipped and is not placed.
            for (int i = 0; i < children.GetChild(rowIndex).childCount - 1; i++)
            {
                // For example, i = 5 gives n = 1 and m = 1, so the card goes to (-50, -385).
                int n = i / lineNumber;
                int m = i % lineNumber;
                children.GetChild(rowIndex).GetChild(i).localScale = new Vector3(1.4f, 1.4f, 1.4f);
                children.GetChild(rowIndex).GetChild(i).localPosition = new Vector3(cardInitialPosition.x + cardSpaceX * m, cardInitialPosition.y - cardSpaceY * n, -1);
                children.GetChild(rowIndex).GetChild(i).GetComponent<PetBookSelfControl>().RefreshBookData(petIdList[rowIndex][i]);
            }
            if (rowIndex == 0)
            {
                children.GetChild(rowIndex).localPosition = new Vector3(0, lineTopY, 0);
                Debug.Log("1=" + children.GetChild(rowIndex).localPosition);
            }
            else
            {
                children.GetChild(rowIndex).localPosition = new Vector3(0, children.GetChild(rowIndex - 1).localPosition.y - lineSpaceY, 0);
				Debug.Log("2=" + children.GetChild(rowIndex).localPosition);
            }
            // (childCount - 2) / 4 is the number of card rows in the previous group after its
            // first row. For example, 10 children means 9 cards in 3 rows, which moves this group
            // down another 2 × 160.
            if (rowIndex > 0 && (children.GetChild(rowIndex - 1).childCount - 2) / lineNumber > 0)
            {
                children.GetChild(rowIndex).localPosition = new Vector3(0, children.GetChild(rowIndex).localPosition.y - (children.GetChild(rowIndex - 1).childCount - 2) / lineNumber * cardSpaceY, 0);
				Debug.Log("3=" + children.GetChild(rowIndex).localPosition);
            }
        }

    }
}
