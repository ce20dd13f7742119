/*
 * Registers this GameObject as the shared list panel, counts its children as items and resets the
 * index to 0.
 */
using UnityEngine;

public class UIStage : MonoBehaviour
{
    private Vector3 A;
    private Vector3 B;

    void Start()
    {
        Globe.ListPanel = this.gameObject;
        Globe.list_count = this.transform.childCount;
        Debug.Log("+++++++++++++++++++++++++++"+Globe.list_count);

        //计算offset,即两个照片之间距离
        A = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0 - Camera.main.transform.position.z));
        B = Camera.main.ScreenToWorldPoint(new Vector3(0 + 1.0f * Globe.screenWorldWidth, Screen.height / 2, 0 - Camera.main.transform.position.z));
        // The world-space width of screenWorldWidth pixels at the camera's distance to z = 0, used
        // as the spacing between items.
        Globe.list_offset = B.x - A.x;
        Globe.list_currentIndex = 0;

    }
    void Update()
    {

    }

}
