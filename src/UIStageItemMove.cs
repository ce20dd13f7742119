/*
 * Pages a horizontal list through the shared Globe state. Buttons or a drag change
 * list_currentIndex and post UI_REFRESH_TEAMPANEL. Update eases the panel toward
 * -index·list_offset and scales the current item, and the neighbour on the pointer's side, between
 * 1 and 2. Drags start only while the static dragSwitch is true.
 */
using UnityEngine;

public class UIStageItemMove : MonoBehaviour
{
    //常量
    private const float dragSpeed = 0.5f;
    //向前滑拉动比例  越小移动越难
    private const float dragWidth = 0.2f;//比例值
    private const float maxScale = 2.0f;//滑动放大最大比例 

    private float deltaX = 0;
    private float dragStartX = 0;

    private float proportionX = 0; //滑动偏移值比例
    /// <summary>
    /// 是否处于滚动阶段
    /// </summary>
    public static bool isOnDrag = false;
    public static bool dragSwitch = false;

    void Start()
    {

    }
    /// <summary>
    /// Both page methods stop at the ends of the list, keeping the index in 0 to list_count - 1.
    /// </summary>
    public void nextPage()
    {
        if (Globe.list_currentIndex < Globe.list_count - 1)
        {
            Globe.list_currentIndex++;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
    }
    public void prevPage()
    {
        if (Globe.list_currentIndex > 0)
        {
            Globe.list_currentIndex--;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        }
    }
    private void endDrag(float dragEndX)
    {
        isOnDrag = false;
		print("drag end");
		// Moving right past the threshold goes back a page and moving left past it goes forward; a
		// shorter drag leaves the index as is, and the panel eases back.
		if(dragEndX > dragStartX + Screen.width*dragWidth && Globe.list_currentIndex > 0)
		{
			Globe.list_currentIndex--;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
		}
		else if(dragEndX < dragStartX - Screen.width*dragWidth && Globe.list_currentIndex < Globe.list_count-1)
		{
            Debug.Log("cccc");
			Globe.list_currentIndex++;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
		}
        Debug.Log("dragEndX=="+dragEndX+"   dragStartX=="+dragStartX + "     Screen.width*dragWidth==" + Screen.width*dragWidth
            +"     "+Globe.list_currentIndex+"  "+Globe.list_count);
    }	

    void Update()
    {
        //手指（鼠标）按下，处于未滚动阶段
        if (Input.GetMouseButton(0) && !isOnDrag && dragSwitch)
        {
            isOnDrag = true;
            dragStartX = Input.mousePosition.x;
            print("drag start");
        }//手指抬起，正在滚动阶段
        else if (Input.GetMouseButtonUp(0) && isOnDrag)
        {
            endDrag(Input.mousePosition.x);
        }
        //计算滚动偏移值
        float currentDeltaX = (dragStartX - Input.mousePosition.x) / (Screen.width * 0.5f) * Globe.list_offset;// 计算被偏移的比例

        proportionX = ((dragStartX - Input.mousePosition.x) / (Screen.width * dragWidth));// 计算被偏移的比例

        //当前选中项放大   
        transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(maxScale, maxScale, maxScale);//当前图片放大 N倍

        if (!isOnDrag)
        {
            //没有滑动时执行


            currentDeltaX = 0;
            // Distance of the panel from its resting place, in item spacings: 0 when settled gives
            // the current item scale 2, and 0.5 gives 1.5, with the neighbour getting the
            // complementary 1.5.
            float dragDeltaPositionX = (-(Globe.list_currentIndex * Globe.list_offset) - (Globe.ListPanel.transform.localPosition.x)) / Globe.list_offset;
            float ProportionX = 1.0f - Mathf.Abs(dragDeltaPositionX);
            float endScale = 1.0f + 1.0f * ProportionX;
            endScale = constraintMinAndMax(endScale);
            transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(endScale, endScale, endScale);

            //下一个也要放大    
            if (dragStartX - Input.mousePosition.x < 0 && Globe.list_currentIndex != 0)
            {
                float proportionXX = 1.0f - ProportionX;
                float endScaleX = 1.0f + 1.0f * proportionXX;
                endScaleX = constraintMinAndMax(endScaleX);
                transform.GetChild(Globe.list_currentIndex - 1).localScale = new Vector3(endScaleX, endScaleX, endScaleX);
            }
            if (dragStartX - Input.mousePosition.x > 0 && Globe.list_currentIndex != Globe.list_count - 1)
            {
                float proportionXX = 1.0f - ProportionX;
                float endScaleX = 1.0f + 1.0f * proportionXX;
                endScaleX = constraintMinAndMax(endScaleX);
                transform.GetChild(Globe.list_currentIndex + 1).localScale = new Vector3(endScaleX, endScaleX, endScaleX);
            }

        }
        else
        {
            //滑动时执行

            float Proportion2 = Mathf.Abs(proportionX);//比例值
            // On a 1000-pixel screen a 100-pixel drag gives proportion 0.5, so the current item
            // shrinks to 1.5 while the entering neighbour grows to 1.5; at 200 pixels they reach 1
            // and 2.
            float endScale2 = 2.0f + (-1 * Proportion2);//缩小该比例   
            endScale2 = constraintMinAndMax(endScale2);
            transform.GetChild(Globe.list_currentIndex).localScale = new Vector3(endScale2, endScale2, endScale2);//当前图片放大或缩小

            //滑入的下一个也要放大
            if (dragStartX - Input.mousePosition.x < 0 && Globe.list_currentIndex != 0)
            {
                float proportionXX = 1.0f - Proportion2;
                float endScaleX = 2.0f + (-1 * proportionXX);
                endScaleX = constraintMinAndMax(endScaleX);
                transform.GetChild(Globe.list_currentIndex - 1).localScale = new Vector3(endScaleX, endScaleX, endScaleX);
            }

            if (dragStartX - Input.mousePosition.x > 0 && Globe.list_currentIndex != Globe.list_count - 1)
            {
                float proportionXX = 1.0f - Proportion2;
                float endScaleX = 2.0f + (-1 * proportionXX);
                endScaleX = constraintMinAndMax(endScaleX);
                transform.GetChild(Globe.list_currentIndex + 1).localScale = new Vector3(endScaleX, endScaleX, endScaleX);
            }
        }

        // Each frame the panel covers Time.deltaTime × 10 of the remaining distance, about a sixth
        // at 60 frames per second.
        Globe.ListPanel.transform.localPosition = Vector3.Lerp(Globe.ListPanel.transform.localPosition, new Vector3(-(Globe.list_currentIndex * Globe.list_offset + currentDeltaX), Globe.ListPanel.transform.localPosition.y, Globe.ListPanel.transform.localPosition.z), Time.deltaTime * 10);

    }

    //给放大比例设最大值和最小值 2-1
    private float constraintMinAndMax(float ProportionX)
    {
        ProportionX = Mathf.Min(ProportionX, 2.0f);
        ProportionX = Mathf.Max(ProportionX, 1.0f);
        return ProportionX;
    }
}
