/*
 * Keeps the player's accepted tasks in a dictionary keyed by task ID and raises events when a task
 * is accepted, finished or cancelled. It also builds three scrolling lists of task rows from
 * DataManager.instance.DicTask. Start loads one row prefab, finds the three content transforms,
 * then fills the everyday, main and bisai lists in turn; each row gets a TaskItemInfor or SignTime
 * component. Rows are stacked top-down at a fixed pitch using a per-list counter, and each list
 * keeps its rows in a GameObject list in display order. The public *ItemMove methods shrink a row
 * and slide the rows below it up one slot, and after a delay the matching *MoveItem method puts
 * that row back at the bottom slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TaskManager : MonoSingletion<TaskManager>
{
    /// <summary>
    /// Raised by GetTask once per newly added task ID, carrying fields copied from that task's
    /// DBTask config.
    /// </summary>
    public event EventHandler<TaskEventArgs> getEvent;
   /// <summary>
   /// Raised by FinishTask with the caller's arguments unchanged.
   /// </summary>
   public event EventHandler<TaskEventArgs> finishEvent;
    public event EventHandler<TaskEventArgs> rewardEvent;
    /// <summary>
    /// Raised by CancelTask only when the task ID is still in the dictionary.
    /// </summary>
    public event EventHandler<TaskEventArgs> cancelEvent;

    // Start is called before the first frame update
    void Start()
    {
        // The row prefab must be loaded before the three Init methods run, since each one
        // instantiates it for every row.
        taskItem = (GameObject)Resources.Load("UI/TaskItem");
        // Each list has its own content transform; rows are parented here and positioned against
        // its top-centre anchor.
        contentEveryday = transform.Find("TaskView/Viewport/Content");
        contentMan = transform.Find("principalDateView/Viewport/Content");
        contentZhoubisai = transform.Find("zhoubisai/Viewport/Content");

        // InitMainTasks and ZhouBiSaiTask each end with CheckTask, so every task already in the
        // dictionary runs Check twice during Start.
        InitEveryday();
        InitMainTasks();
        ZhouBiSaiTask();
    }


    public List<int> finishTask;
    /// <summary>
    /// Tasks accepted through GetTask, keyed by task ID; GetReward and CancelTask remove entries.
    /// </summary>
    public Dictionary<int, Task> dictionary = new Dictionary<int, Task>();

    public void GetTask(int taskID)
    {

        // A repeated ID is ignored: no new Task is made and no getEvent is raised.
        if (!dictionary.ContainsKey(taskID))
        {
            Task task = new Task(taskID);

            dictionary.Add(taskID,task);

            DBTask dBTask = ZTConfig.instance.GetDBTask(taskID );
            // Copies each config field into the event args; listeners receive these values, not
            // the Task object.
            TaskEventArgs e = new TaskEventArgs
            {
                taskID = dBTask.TaskID,
                ItemName = dBTask.ItemName,
                Amount = dBTask.Amount,
                Type = dBTask.Type,
                AwardTypeID = dBTask.AwardTypeID,
                Award = dBTask.Award,
                Describe = dBTask.Describe

            };
            getEvent.Invoke(this, e);
        }

    }

    public void CheckTasks(int taskID)
    {

    }
    public void CheckTask()
    {
        // Calls Check on each accepted task in dictionary enumeration order.
        foreach (var item in dictionary)
        {
            item.Value.Check();
        }

    }
    public TaskCondition taskConditions;
    

    public void FinishTask(TaskEventArgs e)
    {

        // Only raises the event; the task stays in the dictionary until GetReward or CancelTask
        // removes it.
        finishEvent.Invoke(this, e);
    }
    public void GetReward(TaskEventArgs e)
    {
       
        // Removing an ID that is not present just returns false, so a repeat call changes nothing.
        dictionary.Remove(e.taskID);
    }
    public void CancelTask(TaskEventArgs e)
    {
        if (dictionary.ContainsKey(e.taskID))
        {
            // The event is raised before removal, so handlers still find the task in the
            // dictionary.
            cancelEvent.Invoke(this,e);
            dictionary.Remove(e.taskID);
        }
    }

    #region 每日任务

    /// <summary>
    /// Index of the last everyday row; starting at -1 puts the first row at index 0, y = 0. Only
    /// InitEveryday changes it, so afterwards it marks the bottom slot that MoveItem uses.
    /// </summary>
    int currentItemCount = -1;
    /// <summary>
    /// This is the row pitch in UI units.
    /// </summary>
    int itemHeight = 205;
    /// <summary>
    /// Row prefab loaded in Start and shared by all three lists.
    /// </summary>
    GameObject taskItem;

    Transform contentEveryday;

    /// <summary>
    /// Everyday rows in display order; TaskItemMove and MoveItem reorder it to match the rows'
    /// on-screen slots.
    /// </summary>
    private List<GameObject> everyDatyTask = new List<GameObject>();

    private void InitEveryday()
    {
        // Three passes over DicTask group everyday tasks by isfinish in the order 1, 0, 2; within
        // a group the dictionary's enumeration order is kept, and other isfinish values are left
        // out.
        List<XTask> everyt = new List<XTask>();

        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type== "everyday" && item.Value.isfinish == 1 )
            {
                everyt.Add( item.Value);
            }
        }
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "everyday" && item.Value.isfinish == 0)
            {
                everyt.Add(item.Value);
            }
        }
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "everyday" && item.Value.isfinish == 2)
            {
                everyt.Add(item.Value);
            }
        }

        foreach (var item in everyt)
        {
            currentItemCount++;
            GameObject go = GameObject.Instantiate(taskItem);

            go.transform.SetParent(contentEveryday);
            go.transform.localScale = Vector3.one;
            RectTransform tra = go.GetComponent<RectTransform>();
            tra.pivot = new Vector2(0.5f, 1);
            tra.anchorMax = new Vector2(0.5f, 1);
            tra.anchorMin = new Vector2(0.5f, 1);
            // Rows start off to the right at x = 700, and BurnGranule slides them to x = 360.
            // Example: the fourth row (count 3) is placed at y = -615.
            tra.anchoredPosition = new Vector2(700, -itemHeight * currentItemCount);

            // Task ID 2 gets a SignTime component instead of TaskItemInfor and is not passed its
            // task data.
            if (item.taskid == 2)
            {
                go.AddComponent<SignTime>();
            }
            else
            {
                go.AddComponent<TaskItemInfor>().Init(item);
            }
            everyDatyTask.Add(go);
            
        }


        StartCoroutine(BurnGranule());

    }




    /// <summary>
    /// Slides each everyday row, top to bottom, from its start x to x = 360 while keeping its y. A
    /// new row starts every 0.1 s and each slide lasts 0.7 s, so the rows arrive one after another.
    /// </summary>
    IEnumerator BurnGranule()
    {

        for (int i = 0; i < everyDatyTask.Count; i++)
        {
            const float xPos = 360; //要移动的目标坐标
            const float duration = 0.7f;
            float y = everyDatyTask[i].GetComponent<RectTransform>().anchoredPosition.y;
            // Of the two SetEase calls the later one, OutBack, is the ease the tween uses.
            everyDatyTask[i].transform.DOLocalMove(new Vector2(xPos,y), duration)
                .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Takes a row out of the everyday list with an animation: it shrinks to 0.1 scale over 0.3 s,
    /// every later row slides up one pitch, and after a delay MoveItem puts it back as the last
    /// row.
    /// </summary>
    public void TaskItemMove(GameObject taskItem)
    {
        taskItem.transform.DOScale(Vector3.one * 0.1f, 0.3f);

        int index = 0;
        // Finds the row's index in the list; rows at higher indexes are the ones shown below it.
        for (int i = 0; i < everyDatyTask.Count; i++)
        {
            if (everyDatyTask[i] == taskItem)
            {
                index = i; break;
            }
        }
        for (int i = 0; i < everyDatyTask.Count; i++)
        {
            if (i > index)
            {
                const float xPos = 360;
                const float duration = 0.7f;
                // The new y is based on the row's current anchored y. With rows at 0, -205 and
                // -410 and the first removed, the other two go to 0 and -205.
                float y = everyDatyTask[i].GetComponent<RectTransform>().anchoredPosition.y;

                everyDatyTask[i].transform.DOLocalMove(new Vector2(xPos, y + itemHeight), duration)
                    .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
            }
        }

        // The row is removed before the delayed re-add, so the list order matches the rows' new
        // slots while it is shrunk.
        everyDatyTask.Remove(taskItem );
        // Schedules MoveItem with the same row after a delay of 500 through TimerManager.
        TimerManager.instance.doOnce<GameObject>(500, MoveItem,taskItem);

       
    }
    /// <summary>
    /// Appends the row to the end of the list and restores its scale, then slides it to the slot at
    /// index currentItemCount. Example: with 5 everyday rows the count is 4, so the row goes to y =
    /// -820, the slot freed by the upward shift.
    /// </summary>
    void MoveItem(GameObject taskItem)
    {
        everyDatyTask.Add(taskItem);
        taskItem.transform.localScale = Vector3.one;
        const float xPos = 360;
        const float duration = 0.7f;
        taskItem.transform.DOLocalMove(new Vector2(xPos, -itemHeight * currentItemCount), duration)
            .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
    }

    #endregion

    #region 日常任务
    Transform contentMan;
    /// <summary>
    /// Uses the same -1 start as currentItemCount: the first main row sits at y = 0, and the final
    /// value is the bottom slot used by MainMoveItem.
    /// </summary>
    int mainItemCount = -1;
    private List<GameObject> mainTaskItems = new List<GameObject>();

    /// <summary>
    /// Main tasks are listed in three groups: awardtimes of 1 or more first, then awardtimes 0 with
    /// isfinish not 2, then awardtimes 0 with isfinish 2. A negative awardtimes matches none of the
    /// groups.
    /// </summary>
    void InitMainTasks()
    {
        //已完成的可领取
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "mainTask" && (item.Value.awardtimes >= 1 ))
            {
                mainItemCount++;
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentMan);
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                // Main rows are placed directly at x = 9 with no entry animation, while later
                // moves in this list target x = 360.
                tra.anchoredPosition = new Vector2(9, -itemHeight * mainItemCount);

                go.AddComponent<TaskItemInfor>().Init(item.Value );
                mainTaskItems.Add(go);
            }
        }
        //未完成的
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "mainTask" && item.Value.awardtimes == 0 && item.Value.isfinish != 2 )
            {
                mainItemCount++;

                VungleAd.GetInstance().DebugLog("已领取" + item.Key  );
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentMan );
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                tra.anchoredPosition = new Vector2(9, -itemHeight * mainItemCount);

                go.AddComponent<TaskItemInfor>().Init(item.Value);
                mainTaskItems.Add(go);
            }
        }
        //已完成的
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "mainTask" && item.Value.awardtimes == 0 &&   item.Value.isfinish == 2)
            {
                mainItemCount++;

                VungleAd.GetInstance().DebugLog("已领取" + item.Key);
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentMan);
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                tra.anchoredPosition = new Vector2(9, -itemHeight *mainItemCount );

                go.AddComponent<TaskItemInfor>().Init(item.Value);
                mainTaskItems.Add(go);
            }
        }


        // Runs Check on every accepted task once the main rows exist.
        MonoSingletion<TaskManager>.Instance.CheckTask();
    }

    /// <summary>
    /// Main-list counterpart of TaskItemMove; it works on mainTaskItems and re-adds the row through
    /// MainMoveItem.
    /// </summary>
    public void MainTaskItemMove(GameObject taskItem)
    {
        taskItem.transform.DOScale(Vector3.one * 0.1f, 0.3f);

        int index = 0;
        for (int i = 0; i < mainTaskItems.Count; i++)
        {
            if (mainTaskItems[i] == taskItem)
            {
                index = i; break;
            }
        }
        for (int i = 0; i < mainTaskItems.Count; i++)
        {
            if (i > index)
            {
                const float xPos = 360;
                const float duration = 0.7f;
                float y = mainTaskItems[i].GetComponent<RectTransform>().anchoredPosition.y;

                mainTaskItems[i].transform.DOLocalMove(new Vector2(xPos, y + itemHeight), duration)
                    .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
            }
        }
        mainTaskItems.Remove(taskItem);

        TimerManager.instance.doOnce<GameObject>(500, MainMoveItem, taskItem);
    }
    /// <summary>
    /// This is the same bottom-slot rule as MoveItem, using mainItemCount. With 3 main quests the
    /// item returns to y = -410.
    /// </summary>
    public void MainMoveItem(GameObject taskItem)
    {
        mainTaskItems.Add(taskItem);
        taskItem.transform.localScale = Vector3.one;
        const float xPos = 360;
        const float duration = 0.7f;
        taskItem.transform.DOLocalMove(new Vector2(xPos, -itemHeight * mainItemCount), duration)
            .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
    }


    #endregion


    #region 周比赛任务
    Transform contentZhoubisai;
    /// <summary>
    /// Index counter for the bisai rows, starting at -1 like the other lists; BiSaiMoveItem uses
    /// its final value as the bottom slot.
    /// </summary>
    int bidsaiCount = -1;
    private List<GameObject> BiSaiTask = new List<GameObject>();


    /// <summary>
    /// Lists bisai tasks grouped by isfinish in the order 1, 2, 0, so here rows with isfinish 2
    /// appear above unfinished ones, unlike in the everyday list.
    /// </summary>
    void ZhouBiSaiTask()
    {
        //已完成的可领取
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "bisai" && item.Value.isfinish == 1 )
            {
                bidsaiCount++;
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentZhoubisai);
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                // Bisai rows are placed at x = 0 and get no entry animation.
                tra.anchoredPosition = new Vector2(0, -itemHeight * bidsaiCount);

                go.AddComponent<TaskItemInfor>().Init(item.Value);
                BiSaiTask.Add(go);
            }
        }
        //已完成了
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "bisai" && item.Value.isfinish == 2 )
            {
                bidsaiCount++;

                VungleAd.GetInstance().DebugLog("已领取" + item.Key);
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentZhoubisai);
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                tra.anchoredPosition = new Vector2(0, -itemHeight * bidsaiCount);

                go.AddComponent<TaskItemInfor>().Init(item.Value);
                BiSaiTask.Add(go);
            }
        }
        //未完成的
        foreach (var item in DataManager.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "bisai" && item.Value.isfinish == 0 )
            {
                bidsaiCount++;

                VungleAd.GetInstance().DebugLog("已领取" + item.Key);
                GameObject go = GameObject.Instantiate(taskItem);

                go.transform.SetParent(contentZhoubisai);
                go.transform.localScale = Vector3.one;
                RectTransform tra = go.GetComponent<RectTransform>();
                tra.pivot = new Vector2(0.5f, 1);
                tra.anchorMax = new Vector2(0.5f, 1);
                tra.anchorMin = new Vector2(0.5f, 1);
                tra.anchoredPosition = new Vector2(0, -itemHeight * bidsaiCount );

                go.AddComponent<TaskItemInfor>().Init(item.Value);
                BiSaiTask.Add(go);
            }
        }


        // Second CheckTask call during Start; every accepted task runs Check again.
        MonoSingletion<TaskManager>.Instance.CheckTask();
    }
    /// <summary>
    /// Bisai counterpart of TaskItemMove; it works on BiSaiTask and re-adds the row through
    /// BiSaiMoveItem.
    /// </summary>
    public void BiSaiTaskItemMove(GameObject taskItem)
    {
        taskItem.transform.DOScale(Vector3.one * 0.1f, 0.3f);

        int index = 0;
        for (int i = 0; i < BiSaiTask.Count; i++)
        {
            if (BiSaiTask[i] == taskItem)
            {
                index = i; break;
            }
        }
        for (int i = 0; i < BiSaiTask.Count; i++)
        {
            if (i > index)
            {
                const float xPos = 360;
                const float duration = 0.7f;
                float y = BiSaiTask[i].GetComponent<RectTransform>().anchoredPosition.y;

                BiSaiTask[i].transform.DOLocalMove(new Vector2(xPos, y + itemHeight), duration)
                    .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
            }
        }
        BiSaiTask.Remove(taskItem);

        TimerManager.instance.doOnce<GameObject>(500, BiSaiMoveItem, taskItem);
    }
    /// <summary>
    /// Appends the row and slides it to y = -itemHeight * bidsaiCount; with 4 bisai rows it lands
    /// at y = -615.
    /// </summary>
    public void BiSaiMoveItem(GameObject taskItem)
    {
        BiSaiTask.Add(taskItem);
        taskItem.transform.localScale = Vector3.one;
        const float xPos = 360;
        const float duration = 0.7f;
        taskItem.transform.DOLocalMove(new Vector2(xPos, -itemHeight * bidsaiCount), duration)
            .SetEase(Ease.OutQuart).SetEase(Ease.OutBack);
    }

    #endregion
}
