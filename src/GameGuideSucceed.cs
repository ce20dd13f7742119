/*
 * When PlayerNoumenon enters this trigger, checks the guide index and step, may advance the step,
 * then hides the finger page and, while the guide index is not -1, restarts the finger.
 */
using UnityEngine;

public class GameGuideSucceed : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            int index = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
            int step = ServiceFactory.SharedFactory.GetGuideService().GetGuideStep();

            // At index 1, step 2 the handler returns before advancing or posting anything.
            if (index == 1 && step == 2)
            {
                Debug.LogError("返回");
                return;
            }
            Debug.Log("点击成功设置到下一步");
            // Indices -1 and 14 skip the advance, but the hide notification below still posts.
            if ((index != -1)&&(index!=14)) {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
            }
           
             NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);

            if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()!=-1)
            {
                 NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
           
        }
    }
}
