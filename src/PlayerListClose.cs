/*
 * Closes the player list and posts INGAME_REFRESH_START_EFFECT.
 */
using UnityEngine;



public class PlayerListClose : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only logs a message.
    /// </summary>
    void OnClick()
    {
        Debug.Log("喵星人5号");
    }

    /// <summary>
    /// Hides the parent, then deactivates every child under the parent's first grandchild path
    /// (child 0 of child 0) before posting the notification.
    /// </summary>
    public void ClickThis()
    {

        this.transform.parent.gameObject.SetActive(false);

        for (int i = 0; i < this.transform.parent.GetChild(0).GetChild(0).childCount; ++i)
        {

            this.transform.parent.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REFRESH_START_EFFECT);
    }

}
