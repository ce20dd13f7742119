/*
 * Drives the task book panel, which shows one main task and a grid of daily tasks, lets the player
 * claim rewards and reroll daily tasks for coins, and jumps to the screen a main task points to.
 * TaskPanelShow builds the panel from a prefab and calls InitializeData to cache its child nodes
 * and the task service. It then draws both lists and opens the main tab. The other methods use
 * those cached nodes and the service, so TaskPanelShow must run before them. Each draw method
 * reads task state from ITaskService, deletes what it drew before and rebuilds it; claim and
 * reroll actions change service state and then redraw. Tip badges and the coin total elsewhere are
 * updated by posting notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskPageController : MonoBehaviour
{
    private const int refreshDailyTaskIncreasePrice = 40;
    private const int refreshDailyTaskInitailizePrice = 20;
    //----------服务
    private ITaskService taskService;

    //----------存储节点对象
    private GameObject taskActiveController;
    /// <summary>
    /// These node fields are filled in InitializeData from fixed child indices 0 to 5 of the panel
    /// root, so the prefab's child order must match or they point at the wrong nodes.
    /// </summary>
    private GameObject mainTaskList;
    private GameObject dailyTaskList;
    /// <summary>
    /// Each tab has an active and an inactive button, and only one of each pair is visible at a
    /// time. Both carry the tab's tip badge as child 0, so the badge shows on whichever button is
    /// visible.
    /// </summary>
    private GameObject activeMainTaskButton;
    private GameObject unActiveMainTaskButton;
    private GameObject activeDailyTaskButton;
    private GameObject unActiveDailyTaskButton;

    //----------全局变量
    //判定是否是从翻牌商店主动跳出
    public static bool isFromTaskPage;
    //主线任务奖励三个初始位置
    private Vector3 mainTaskReawrdInitialPosition = new Vector3(145.8133f, 177.9246f, 0f);
    //日常任务前四个初始位置
    private Vector3 dailyTaskRowInitialPosition = new Vector3(-106.5f, 219.6f,0f);
    //主线任务奖励横向间距
    private float mainTaskRowIntravelX = 77.9054f;
    //日常任务进度条最大长度
    private int dailyTaskSlotMaxLength = 219;
    //主线任务进度条最大长度
    private int mainTaskSlotMaxLength = 201;

    // 首页控制器
    private HomeControler homeContrler;

    // Use this for initialization
    void Start()
    {
        // Only the observers are registered here. The panel itself is not built, so nothing is
        // drawn until TaskPanelShow runs.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_TASK_PANEL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_TASK_PANEL_COIN_SHORTAGE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_DAILY_TASK_LIST);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_MAIN_TASK_LIST);
		
    }

    //初始化属性数据
    private void InitializeData()
    {
        //绑定服务
        this.taskService = ServiceFactory.SharedFactory.GetTaskService();
        // Requires a scene object named HomePage that carries a HomeControler; GotoTaskPageButton
        // navigates through it.
        this.homeContrler = GameObject.Find("HomePage").GetComponent<HomeControler>();
        // Child 0 is the container TaskPanelShow has just instantiated. TaskPanelShow detaches the
        // old children first, so this index finds the new container.
        this.taskActiveController = this.transform.GetChild(0).gameObject;
        this.mainTaskList = this.taskActiveController.transform.GetChild(0).gameObject;
        this.dailyTaskList = this.taskActiveController.transform.GetChild(1).gameObject;
        this.activeMainTaskButton = this.taskActiveController.transform.GetChild(2).gameObject;
        this.unActiveMainTaskButton = this.taskActiveController.transform.GetChild(3).gameObject;
        this.activeDailyTaskButton = this.taskActiveController.transform.GetChild(4).gameObject;
        this.unActiveDailyTaskButton = this.taskActiveController.transform.GetChild(5).gameObject;

        this.RefreshDailyTasks();
        TaskPageController.isFromTaskPage = false;
    }

    //刷新主线任务的提示
    private void RefreshMainTaskTip(Task myTask)
    {
        //对主线任务提示的刷新
        if (this.taskService.GetTaskIsComplete(myTask.id))
        {
            // The badge is hidden once the current main task is complete and shown while it is
            // still in progress. Both tab buttons are set so the badge matches whichever one is
            // visible.
            this.activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            this.unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            this.activeMainTaskButton.transform.GetChild(0).gameObject.SetActive(true);
            this.unActiveMainTaskButton.transform.GetChild(0).gameObject.SetActive(true);
        }

        //对任务提示的刷新
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);

    }

    //刷新日常任务的提示
    private void RefreshDailyTaskTip()
    {
        //是否显示日常任务提示
        bool isDailyTaskTipMessage = taskService.GetDailyTaskTipMessage();
        // The service decides whether the daily badge shows, and both daily tab buttons follow
        // that answer.
        if (isDailyTaskTipMessage)
        {
            this.activeDailyTaskButton.transform.GetChild(0).gameObject.SetActive(true);
            this.unActiveDailyTaskButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            this.activeDailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
            this.unActiveDailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
        }

        //对任务提示的刷新
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
    }

    //刷新日常任务界面
    public void RefreshDailyTasks()
    {
        // Rebuilds the daily grid from scratch on every call: old rows are removed, then one
        // TaskRow prefab is created for each task the service returns.
        IList<Task> listTasks = this.taskService.GetTodayDailyTasks();
        this.RefreshDailyTaskTip();

        //首先清除这个容器下的全部Transform数据
        GameObject dailyTaskRowContainer = this.dailyTaskList.transform.GetChild(0).GetChild(0).gameObject;
        if (dailyTaskRowContainer.transform.childCount > 0)
        {
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // through this loop and every index stays valid. DetachChildren then empties the
            // container at once, so new rows are never mixed with the dying ones.
            for (int i = 0; i < dailyTaskRowContainer.transform.childCount;i++ )
            {
                GameObject.Destroy(dailyTaskRowContainer.transform.GetChild(i).gameObject);
            }
            dailyTaskRowContainer.transform.DetachChildren();
        }

        //需要刷一定条数数据
        if (listTasks.Count != 0)
        {
            for (int i = 0; i < listTasks.Count; i++)
            {
                GameObject rowObject = (GameObject)GameObject.Instantiate(Resources.Load("UI/UIPrefab/TaskRow"));
                rowObject.transform.parent = dailyTaskRowContainer.transform;
                // Rows fill a two-column grid. Column i % 2 moves 246.2 right and row i / 2
                // (integer division) moves 103.4 down from (-106.5, 219.6). Task 0 lands at
                // (-106.5, 219.6), task 1 at (139.7, 219.6), task 2 at (-106.5, 116.2) and task 3
                // at (139.7, 116.2).
                rowObject.transform.localPosition = new Vector3(this.dailyTaskRowInitialPosition.x + i % 2 * 246.2f,
                    this.dailyTaskRowInitialPosition.y - i/2 * 103.4f,this.dailyTaskRowInitialPosition.z); 
                // Setting transform.parent keeps the world transform, so scale is reset to one
                // here to undo the parent's scaling.
                rowObject.transform.localScale = Vector3.one;

                // Only the first reward of each daily task is shown. Each task needs at least one
                // reward, and its type must be a non-empty string because Substring(0, 1) reads
                // one character.
                GameObject taskTaskPanel = rowObject.transform.GetChild(0).gameObject;
                //首先根据id判定一个type
                if (listTasks[i].rewards[0].rewardType.Substring(0, 1).Equals("t"))
                {
                    // Index 1 of the returned pair is used as the icon sprite name; the main list
                    // also reads index 0 as the name text.
                    string[] spriteName = RewardService.GetRewardSprite(listTasks[i].rewards[0].rewardType, true);
                    taskTaskPanel.transform.GetChild(0).GetComponent<UISprite>().spriteName = spriteName[1];
                }
                else
                {
                    // Other reward types get a whole reward object placed inside the icon slot
                    // (child 0) instead of a sprite swap, and child 5 of the row is destroyed.
                    GameObject rewardObject = RewardService.GetRewardGameObject(listTasks[i].rewards[0].rewardType);
                    Destroy(taskTaskPanel.transform.GetChild(5).gameObject);
                    rewardObject.transform.parent = taskTaskPanel.transform.GetChild(0).transform;
                    rewardObject.transform.localPosition = Vector3.zero;
                    rewardObject.transform.localScale = Vector3.one;
                }

                //处理数量
                taskTaskPanel.transform.GetChild(5).GetComponent<UILabel>().text = "x" + listTasks[i].rewards[0].rewardCount;

                //处理标题
                taskTaskPanel.transform.GetChild(1).GetComponent<UILabel>().text = listTasks[i].disc.ToString();

                //依照进度调整点
                int currentCount = taskService.GetTaskProgressCurrentCount(listTasks[i].id);
                taskTaskPanel.transform.GetChild(2).GetComponent<UILabel>().text = currentCount + "/" + listTasks[i].targetCount;
                // Bar width scales with progress. Three of five gives 0.6, so 219 * 0.6 = 131.4,
                // truncated to 131 pixels. Both counts are cast to float because integer division
                // would give 0 for any partial progress.
                float percent = (float)currentCount / (float)listTasks[i].targetCount;
                taskTaskPanel.transform.GetChild(3).GetComponent<UISprite>().width = (int)(this.dailyTaskSlotMaxLength * percent);

                //依照完成情况判定显示那个按钮
                if (!this.taskService.GetTaskIsComplete(listTasks[i].id))
                {
                    // Child 4 holds three buttons, and exactly one is shown. Child 0 shows while
                    // the task is incomplete, child 1 when it is complete but unclaimed, and child
                    // 2 once the reward has been taken.
                    taskTaskPanel.transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    taskTaskPanel.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                    taskTaskPanel.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    if (!this.taskService.GetTaskIsGetReward(listTasks[i].id))
                    {
                        taskTaskPanel.transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                        taskTaskPanel.transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                        taskTaskPanel.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        taskTaskPanel.transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                        taskTaskPanel.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                        taskTaskPanel.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
                    }

                }



                // The panel's name is replaced by the task id as text, the only per-row record of
                // which task the row shows.
                taskTaskPanel.name = listTasks[i].id.ToString();

            }
        }
    }

    //刷新日常任务(重刷)
    public void RepickDailyTasks()
    {
        // When the service refuses a reroll, a short message pops up and no coins are touched.
        if (!this.taskService.GetCanRefreshDailyTasks())
        {
            Vector3 popPositon = new Vector3(15f,170f,0f);
            ConmonPop.passShowSimpleMessage(this, popPositon,"今日任务已完成", true);
            return;
        }
        int currentHaveCoinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
        int repickCount = this.taskService.GetDailyTaskRefreshCount();
        // The reroll always costs 500 coins.
        int coinConsume = 500;

        if (currentHaveCoinCount >= coinConsume)
        {
            // Coins are spent before the service rerolls; then the coin display is told to refresh
            // and the grid is redrawn from the new task list. Holding exactly 500 coins is enough.
            ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-coinConsume);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
            this.taskService.RefreshDailyTasks();
            this.RefreshDailyTasks();
        }
        else
        {
            // The flag marks that the coin shortage notice was raised from this panel.
            // TaskPanelHide and TaskPanelShow clear it again.
            TaskPageController.isFromTaskPage = true;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
        }
    }

    //刷新主线任务界面
    public void RefreshMainTasks()
    {
        // Only one main task is shown: the one the service currently returns for the main step.
        Task myTask = this.taskService.GetMainTasks();
        this.RefreshMainTaskTip(myTask);
        //先解决title
        GameObject taskTitlePanel = this.mainTaskList.transform.GetChild(0).gameObject;
        // In the title panel, child 0 is the description, child 1 the count label and child 2 the
        // progress bar sprite.
        taskTitlePanel.transform.GetChild(0).GetComponent<UILabel>().text = myTask.disc.ToString();

        //依照进度调整点
        int currentCount = taskService.GetTaskProgressCurrentCount(myTask.id);
        taskTitlePanel.transform.GetChild(1).GetComponent<UILabel>().text = currentCount + "/" + myTask.targetCount;
        float percent = (float)currentCount / (float)myTask.targetCount;
        // The same progress math as the daily rows, but on a 201-pixel bar: three of five gives
        // 201 * 0.6 = 120.6, truncated to 120.
        taskTitlePanel.transform.GetChild(2).GetComponent<UISprite>().width = (int)(this.mainTaskSlotMaxLength * percent);

        //解决奖励
        GameObject taskRewardPanel = this.mainTaskList.transform.GetChild(1).gameObject;
        //首先清除这个容器下的全部Transform数据
        if (taskRewardPanel.transform.childCount > 0)
        {
            // Uses the same deferred-destroy-then-detach pattern as the daily grid, so the reward
            // container is empty before the new icons are added.
            for (int i = 0; i < taskRewardPanel.transform.childCount;i++ )
            {
                Destroy(taskRewardPanel.transform.GetChild(i).gameObject);
            }
           
           taskRewardPanel.transform.DetachChildren();
        }
        // An empty reward list leaves the container empty. A type whose first letter is not t, c,
        // b or p draws nothing, but it still uses up its index i, so its slot stays blank.
        if (myTask.rewards.Count != 0)
        {
            // Every reward slot starts from x = 145.8133 - (i % 2) * 77.9054 + (i / 2) * 77.9054 -
            // 4. That puts reward 0 at 141.8, reward 1 at 63.9 and reward 2 at 219.7. Each branch
            // then adjusts position, scale and label to fit its own prefab.
            for (int i = 0; i < myTask.rewards.Count;i++ )
            {
                //依照类型选择
                if (myTask.rewards[i].rewardType.Substring(0,1).Equals("t"))//如果是道具
                {
                    // Rewards with prefix t use the RewardCard prefab. Child 0/0 is the icon,
                    // child 1 the name taken from index 0 of the sprite pair, and child 2 the
                    // count.
                    GameObject rewardObject = (GameObject)GameObject.Instantiate(Resources.Load("UI/UIPrefab/RewardCard"));
                    rewardObject.transform.parent = taskRewardPanel.transform;
                    rewardObject.transform.localPosition = new Vector3(this.mainTaskReawrdInitialPosition.x - i % 2 * this.mainTaskRowIntravelX + i/2 * 
                        this.mainTaskRowIntravelX - 4f, this.mainTaskReawrdInitialPosition.y, this.mainTaskReawrdInitialPosition.z);
                    rewardObject.transform.localScale = Vector3.one;

                    string[] spriteName = RewardService.GetRewardSprite(myTask.rewards[i].rewardType, true);
                    rewardObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = spriteName[1];
                    rewardObject.transform.GetChild(1).GetComponent<UILabel>().text = spriteName[0];
                    rewardObject.transform.GetChild(2).GetComponent<UILabel>().text = myTask.rewards[i].rewardCount.ToString();
                    // For t011 to t014 the count label is cleared. t013 and t014 also get a fixed
                    // 48 by 57 icon size.
                    if (myTask.rewards[i].rewardType.Equals("t011") || myTask.rewards[i].rewardType.Equals("t012") ||
                        myTask.rewards[i].rewardType.Equals("t013") || myTask.rewards[i].rewardType.Equals("t014"))
                    {
                        rewardObject.transform.GetChild(2).GetComponent<UILabel>().text = string.Empty;
                        if (myTask.rewards[i].rewardType.Equals("t013") || myTask.rewards[i].rewardType.Equals("t014"))
                        {
                            rewardObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width = 48;
                            rewardObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().height = 57;
                        }
                    }
                }
                else if (myTask.rewards[i].rewardType.Substring(0,1).Equals("c"))//如果是金币
                {
                    // Rewards with prefix c come as ready-made objects, shown at 0.56 scale and 2
                    // units lower. Their name label is child 0, which is recoloured, set to size
                    // 23 and moved down 7 units.
                    GameObject rewardObject = RewardService.GetRewardGameObject(myTask.rewards[i].rewardType);
                    rewardObject.transform.parent = taskRewardPanel.transform;
                    rewardObject.transform.localPosition = new Vector3(this.mainTaskReawrdInitialPosition.x - i % 2 * this.mainTaskRowIntravelX + i/2 * 
                        this.mainTaskRowIntravelX - 4f, this.mainTaskReawrdInitialPosition.y - 2f, this.mainTaskReawrdInitialPosition.z);
                    rewardObject.transform.localScale = new Vector3(0.56f,0.56f,0.56f);

                    Transform rewardNamePanel = rewardObject.transform.GetChild(0);
                    UILabel name = rewardNamePanel.GetComponent<UILabel>();
                    // The c, b and p branches use the same tint, so every reward name looks alike.
                    Color color = new Color(0.40392156862745098039215686274511f, 0.21176470588235294117647058823529f, 0.05490196078431372549019607843137f,1);
                    
                    name.color = color;
                    name.fontSize = 23;
                    rewardNamePanel.localPosition = new Vector3(rewardNamePanel.transform.localPosition.x,
                        rewardNamePanel.transform.localPosition.y - 7f,rewardNamePanel.transform.localPosition.z);
                }
                else if (myTask.rewards[i].rewardType.Substring(0,1).Equals("b"))//如果是勋章
                {
                    // Rewards with prefix b are shifted 4 right instead of 4 left and 7.9 down, at
                    // 0.75 scale. Their name label is child 7, set to size 17 and moved up 5.
                    GameObject rewardObject = RewardService.GetRewardGameObject(myTask.rewards[i].rewardType);
                    rewardObject.transform.parent = taskRewardPanel.transform;
                    rewardObject.transform.localPosition = new Vector3(this.mainTaskReawrdInitialPosition.x - i % 2 * this.mainTaskRowIntravelX + i/2 * 
                        this.mainTaskRowIntravelX + 4f, this.mainTaskReawrdInitialPosition.y - 7.9f, this.mainTaskReawrdInitialPosition.z);
                    rewardObject.transform.localScale = new Vector3(0.75f,0.75f,0.75f);

                    Transform rewardNamePanel = rewardObject.transform.GetChild(7);
                    UILabel name = rewardNamePanel.GetComponent<UILabel>();
                    Color color = new Color(0.40392156862745098039215686274511f, 0.21176470588235294117647058823529f, 0.05490196078431372549019607843137f,1);
                    
                    name.color = color;
                    name.fontSize = 17;
                    rewardNamePanel.localPosition = new Vector3(rewardNamePanel.transform.localPosition.x,
                        rewardNamePanel.transform.localPosition.y + 5f,rewardNamePanel.transform.localPosition.z);
                }
                else if (myTask.rewards[i].rewardType.Substring(0,1).Equals("p"))//如果是宠物
                {
                    // Rewards with prefix p are shifted 5 right and 10.4 down, at 0.75 scale.
                    // Their name label is child 5, set to size 23 with its label effect removed,
                    // and moved down 14.
                    GameObject rewardObject = RewardService.GetRewardGameObject(myTask.rewards[i].rewardType);
                    rewardObject.transform.parent = taskRewardPanel.transform;
                    rewardObject.transform.localPosition = new Vector3(this.mainTaskReawrdInitialPosition.x - i % 2 * this.mainTaskRowIntravelX + i/2 * 
                        this.mainTaskRowIntravelX + 5f, this.mainTaskReawrdInitialPosition.y - 10.4f, this.mainTaskReawrdInitialPosition.z);
                    rewardObject.transform.localScale = new Vector3(0.75f,0.75f,0.75f);

                    Transform rewardNamePanel = rewardObject.transform.GetChild(5);
                    UILabel name = rewardNamePanel.GetComponent<UILabel>();
                    Color color = new Color(0.40392156862745098039215686274511f, 0.21176470588235294117647058823529f, 0.05490196078431372549019607843137f,1);
                    
                    name.color = color;
                    name.fontSize = 23;
                    name.effectStyle = UILabel.Effect.None;
                    rewardNamePanel.localPosition = new Vector3(rewardNamePanel.transform.localPosition.x,
                        rewardNamePanel.transform.localPosition.y - 14f,rewardNamePanel.transform.localPosition.z);
                }
            }
        }

        //按钮进行操作
        GameObject buttonPanel = this.mainTaskList.transform.GetChild(2).gameObject;
        // Child 2 shows while the task is in progress, and child 3, the claim button, once it is
        // complete. The claimed state is not checked here because GetMainTaskReward moves straight
        // on to the next task.
        GameObject getRewardButton = this.mainTaskList.transform.GetChild(3).gameObject;
        if (!taskService.GetTaskIsComplete(myTask.id))
        {
            buttonPanel.SetActive(true);
            getRewardButton.SetActive(false);
        }
        else
        {
            buttonPanel.SetActive(false);
            getRewardButton.SetActive(true);
        }
    }

    //获得主线任务奖励
    public void GetMainTaskReward()
    {
        //回收任务
        IList<int> list = new List<int>();
        // The finished task is captured before the step advances, because afterwards GetMainTasks
        // returns the next task. Its id and rewards are read from this saved copy.
        Task myDoneTask = this.taskService.GetMainTasks();
        int myDoneTaskId = myDoneTask.id;

        list.Add(myDoneTaskId);
        // Its id is passed to ReduceUnactiveTask as a one-item list.
        this.taskService.ReduceUnactiveTask(list);

        //重置主线任务
        this.taskService.SetMainTasksStep(this.taskService.GetMainTasksStep() + 1);

        //下发新的主线任务
        IList<int> list2 = new List<int>();
        // Once the step has been incremented, GetMainTasks yields the next task, and its id is
        // handed to AddActiveTask.
        list2.Add(this.taskService.GetMainTasks().id);
        this.taskService.AddActiveTask(list2);
        //奖励
        for (int i = 0; i < myDoneTask.rewards.Count; i++) 
        {
            // Every reward of the finished task is credited. The task is then marked claimed, and
            // the redraw shows the new main task.
            ServiceFactory.SharedFactory.GetRewardService().CollectReward(myDoneTask.rewards[i].rewardType, myDoneTask.rewards[i].rewardCount);
        }

        this.taskService.SetTaskIsGetReward(myDoneTaskId,true);

        this.RefreshMainTasks();

        Vector3 popPositon = new Vector3(0,120f,0f);
        ConmonPop.passShowSimpleMessage(this,popPositon,"领取成功",true);
    }

    //获得日常任务奖励
    public void DailyTaskGetReward(int taskId)
    {
        //获取任务
        Task myDoneTask = this.taskService.GetAssignTask(taskId);

        //奖励
        for (int i = 0; i < myDoneTask.rewards.Count; i++) 
        {
            // A daily claim keeps the task in the list. It is looked up by id, its rewards are
            // credited and it is marked claimed, so the grid redraw shows the claimed button
            // (child 2) on that row.
            ServiceFactory.SharedFactory.GetRewardService().CollectReward(myDoneTask.rewards[i].rewardType, myDoneTask.rewards[i].rewardCount);
        }

        this.taskService.SetTaskIsGetReward(taskId, true);
        this.RefreshDailyTasks();
        
        Vector3 popPositon = new Vector3(0,120f,0f);
        ConmonPop.passShowSimpleMessage(this,popPositon,"领取成功",true);
    }


    //大按钮显示逻辑(主线任务)
    public void MainTaskShow()
    {
        // Shows the main list, swaps both button pairs so the main tab looks active, then redraws
        // the main task.
        this.dailyTaskList.SetActive(false);
        this.mainTaskList.SetActive(true);

        this.activeMainTaskButton.SetActive(true);
        this.unActiveMainTaskButton.SetActive(false);
        this.activeDailyTaskButton.SetActive(false);
        this.unActiveDailyTaskButton.SetActive(true);

        this.RefreshMainTasks();
    }

    //大按钮显示逻辑(日常任务)
    public void dailyTaskShow()
    {
        // The mirror of MainTaskShow: it shows the daily list, swaps both button pairs and redraws
        // the daily grid.
        this.mainTaskList.SetActive(false);
        this.dailyTaskList.SetActive(true);

        this.activeMainTaskButton.SetActive(false);
        this.unActiveMainTaskButton.SetActive(true);
        this.activeDailyTaskButton.SetActive(true);
        this.unActiveDailyTaskButton.SetActive(false);

        this.RefreshDailyTasks();
    }

    //界面显示(自动估算是主还是日常)
    public void TaskPanelShow()
    {
        //首先做一个关闭的行为
        if (this.transform.childCount > 0)
        {
            // Anything built by an earlier show is destroyed and detached first, so the new
            // container becomes child 0. InitializeData and TaskPanelHide both rely on that index.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObject.Destroy(this.transform.GetChild(i).gameObject);
            }
            this.transform.DetachChildren();
        }

        GameObject newPanel = GameObject.Instantiate(Resources.Load("PagePrefab/TaskPageContainer")) as GameObject;
        newPanel.transform.parent = this.transform;
        newPanel.transform.localScale = Vector3.one;
        newPanel.transform.localPosition = Vector3.zero;
        UIAudioController.sharedUIAudio().taskBookTexiaoAudio.Play();

        // The order matters. InitializeData caches nodes from the new container and must come
        // before any draw call. MainTaskShow runs last, so the panel opens on the main tab.
        this.InitializeData();
        TaskPageController.isFromTaskPage = false;
        this.RefreshDailyTasks();
        this.RefreshMainTasks();
        this.MainTaskShow();

        // The opening particle effect runs as a coroutine that removes it again.
        StartCoroutine(this.OpenTexiao());
    }

    private IEnumerator OpenTexiao()
    {
        // The effect is parented under the panel root and destroyed after two seconds.
        GameObject openTexiaoObject = (GameObject)GameObject.Instantiate(Resources.Load("particles/renwushu"));
        openTexiaoObject.transform.parent = this.taskActiveController.transform;
        openTexiaoObject.transform.localScale = Vector3.one;
        openTexiaoObject.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(2f);
        GameObject.Destroy(openTexiaoObject);
    }

    //界面隐藏
    public void TaskPanelHide()
    {
        // Destroys the whole container (child 0). The cached nodes then refer to destroyed objects
        // until TaskPanelShow runs again.
        GameObject.Destroy(this.transform.GetChild(0).gameObject);
        TaskPageController.isFromTaskPage = false;
    }

    //界面隐藏(没钱情况)
    public void TaskPanelCoinShortageHide()
    {
        // Unlike TaskPanelHide, this leaves isFromTaskPage as it is, so a flag set by
        // RepickDailyTasks survives the close.
        GameObject.Destroy(this.transform.GetChild(0).gameObject);
    }

    //任务书界面前往跳转
    public void GotoTaskPageButton()
    {
        // Routes by the current main task's id to a HomeControler screen, then closes the panel.
        // Several ids share the same target, and an id with no branch only closes the panel.
        Task task = taskService.GetMainTasks();

        if (task.id == 2000)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2001)
        {
            this.homeContrler.HomeGoToTail();
        }
        else if (task.id == 2002)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2003)
        {
            this.homeContrler.HomeGotoCardMarket();
        }
        else if (task.id == 2004)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2005)
        {
            this.homeContrler.HomeGoToPlayer();
        }
        else if (task.id == 2006)
        {
            this.homeContrler.HomeGoToPlayer();
        }
        else if (task.id == 2007)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2008)
        {
            this.homeContrler.HomeGoToTail();
            // For 2008, the first such visit also sets the guide index and posts the finger-move
            // notice. It then clears the first-time flag, so this happens only once.
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstTail())
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(16);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);

                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstTail(false);

            }
        }
        else if (task.id == 2009)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2010)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2011)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2012)
        {
            this.homeContrler.HomeGotoCardMarket();
        }
        else if (task.id == 2013)
        {
            this.homeContrler.HomeGoToPlayer();
        }
        else if (task.id == 2014)
        {
            this.homeContrler.HomeGoToBadgeToolUpgrade();
            // For 2014, the same once-only guide step runs, with its own first-time flag and guide
            // index.
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstTool())
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(18);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);

                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstTool(false);
            }
        }
        else if (task.id == 2015)
        {
            // 2015 stays in the task book: it switches to the daily tab and returns before
            // TaskPanelHide, so the panel is not closed.
            this.dailyTaskShow();
            return;
        }


        else if (task.id == 2016)
        {
            this.homeContrler.HomeGoToTail();
        }
        else if (task.id == 2017)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2018)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2019)
        {
            this.homeContrler.HomeGoToBadgeTask();
        }
        else if (task.id == 2020)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2021)
        {
            this.homeContrler.HomeGoToEvent();
        }
        else if (task.id == 2022)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2023)
        {
            this.homeContrler.HomeGoToBadgeToolUpgrade();
        }
        else if (task.id == 2024)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2025)
        {
            this.homeContrler.HomeGoToBadgeTask();
        }
        else if (task.id == 2026)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2027)
        {
            this.homeContrler.HomeGotoPet();
        }
        else if (task.id == 2028)
        {
            this.homeContrler.HomeGoToEvent();
        }
        else if (task.id == 2029)
        {
            this.homeContrler.HomeGoToBadgeTask();
        }
        else if (task.id == 2030)
        {
            this.homeContrler.HomeGoToEvent();
        }
        else if (task.id == 2031)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2032)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2033)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2034)
        {
            this.homeContrler.HomeGotoToolBuy();
        }
        else if (task.id == 2035)
        {
            this.homeContrler.HomeGoToBadgeTask();
        }
        else if (task.id == 2036)
        {
            this.homeContrler.HomeGoToEvent();
        }
        else if (task.id == 2037)
        {
            this.homeContrler.HomeGotoPet();
        }
        else if (task.id == 2038)
        {
            this.homeContrler.HomeGotoCardMarket();
        }


        // Reached by every id except 2015, including ids that match no branch.
        this.TaskPanelHide();
    }

    public enum PanelState
    {
        None = 0,
    }

}
