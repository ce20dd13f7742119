/*
 * Moves a player-list mask between two fixed heights in response to up and down notifications.
 */
using UnityEngine;

public class UIMaskControler : MonoBehaviour {

    GameObject playerListUP;
    Vector3 upPosition;
    Vector3 downPosition;
    void Awake()
    {
        // Switches every child on at wake, before any notification can move the mask.
        for (int i = 0; i < transform.childCount ; i++)
        {
            GameObject tmpGameObj = transform.GetChild(i).gameObject;
            tmpGameObj.SetActive(true);
        }
    }

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CHANGE_PLAYER_LIST_MASK_UP);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_CHANGE_PLAYER_LIST_MASK_DOWN);

        // Both target positions keep the object's starting x and z and replace only y, so each
        // later move changes its height alone.
        playerListUP = transform.GetChild(0).GetChild(0).gameObject;
        upPosition = new Vector3(playerListUP.transform.localPosition.x,0.5987598f,playerListUP.transform.localPosition.z);
        downPosition = new Vector3(playerListUP.transform.localPosition.x,0.363461f, playerListUP.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ChangePlayerListMaskUp()
    {
        playerListUP.transform.localPosition = upPosition;
    }

    void ChangePlayerListMaskDown()
    {
        playerListUP.transform.localPosition = downPosition;
    }
}
