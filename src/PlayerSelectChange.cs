/*
 * Swaps two lineup slots when this item is clicked, then hides the enclosing panel and posts
 * refreshes for the team panel and player list. The slot comes from the parent object's name,
 * mapped through PlayerSelectUI.
 */
using UnityEngine;

public class PlayerSelectChange : MonoBehaviour {

	private PlayerSelectUI playerSelectUIScript;
    private ILineUpService lineUpService;
	void Start () 
	{
		playerSelectUIScript = GameObject.Find("RolePanelContainer").transform.GetChild(0).GetComponent<PlayerSelectUI>();
        lineUpService = ServiceFactory.SharedFactory.GetLineUpService();
	}

    void Update()
    {

    }
    /// <summary>
    /// 和阵容上面的人进行切换
    /// </summary>
    void OnClick()
    {
        string str = transform.parent.name;
        // int.Parse throws unless the parent is named with a whole number.
        int catIndex = int.Parse(str);
        SelectChange(catIndex);
		Debug.Log("set scale to zero!!!!!!!!!! " + transform.parent.parent.parent.parent.gameObject);
		// Scaling the great-great-grandparent to zero hides the selection panel without
		// deactivating it.
		transform.parent.parent.parent.parent.localScale = Vector3.zero;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_PLAYER_LIST);
    }
	

    void SelectChange(int FishIndex)
    {
		//原来阵容前的索引，就是原来阵容列表的名字
		int formerIndex = lineUpService.GetLineUp()[PlayerListDisplay.cardButtonNumber];
		int b = PlayerListDisplay.cardButtonNumber;
        int c = playerSelectUIScript.calculateCardIndex(FishIndex);
        int newIndex = lineUpService.GetLineUp()[c];
        // Both values are read before either write: with lineup [5,7,9], b=0 and c=2, slot 2 gets
        // 5 and slot 0 gets 9, giving [9,7,5].
        lineUpService.ChangeToLineup(c, formerIndex);
		lineUpService.ChangeToLineup(b, newIndex);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
    }
}
