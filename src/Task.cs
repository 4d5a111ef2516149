/*
 * TaskCondition and TaskReward are plain holders for progress and reward values. A Task takes its
 * target amount from DicTask and starts at 0. Check maps the stored task state onto its
 * TaskItemInfor display. Reward hands the task id to TaskManager.GetReward.
 */
using UnityEngine;
public class TaskCondition
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int taskID;
    /// <summary>
    /// 当前数量
    /// </summary>
    public int nowAmount;
    /// <summary>
    /// 目标数量
    /// </summary>
    public int targetAmount;
    /// <summary>
    /// 如果是完成的任务 就赋值true
    /// </summary>
    public bool isFinish;
    public TaskCondition(int taskID,int nowAmount, int targetAmount)
    {
        this.taskID = taskID;
        this.nowAmount = nowAmount;
        this.targetAmount = targetAmount;
    }
}
public class TaskReward
{
    /// <summary>
    /// 奖励id
    /// </summary>
    public string RewardID;
    public int amount;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="RewardID"></param>
    /// <param name="amount"></param>
    public TaskReward(string RewardID, int amount)
    {
        this.RewardID = RewardID;
        this.amount = amount;
    }
}
public class Task 
{   
    /// <summary>
    /// Must be assigned by the owner before Check, which calls it without a null check.
    /// </summary>
    public TaskItemInfor taskItem;

    public int taskID;

    public string caption;

    public TaskCondition taskConditions;

    public TaskReward taskRewards;

    public Task(int taskID)
    {
        this.taskID=taskID;
        XTask xTask = PureSingleton<DataManager>.instance.DicTask[taskID];
        // Progress starts at 0, and the target is the DicTask amount; DicTask must contain taskID
        // or this throws.
        taskConditions = new TaskCondition(taskID,0,xTask.amount);
 
    }
    /// <summary>
    /// 任务是否完成
    /// </summary>
    public void Check()
    {
        XTask xTask = PureSingleton<DataManager>.instance.DicTask[taskID];
        DBTask dBTask = PureSingleton<ZTConfig>.instance.GetDBTask(taskID);
        // Everyday tasks: isfinish 0 shows unfinished, 1 shows finished, and any other value shows
        // the claimed state.
        if (xTask.type=="everyday")
        {
            if (xTask.isfinish == 0)
            {
                taskItem.Finish(false);
            }
            else if (xTask.isfinish == 1)
            {
                taskItem.Finish(true);
            }
            else
            {
                taskItem.Accomplish(true);
            }
        }
        else
        {
            // Other tasks: isfinish 2 shows claimed. Otherwise awardtimes of 1 or more shows
            // finished, and 0 or below shows unfinished.
            if (xTask.isfinish == 2)
            {
                taskItem.Accomplish(true);
            }
            else
            {
                if (xTask.awardtimes >= 1)
                {
                    taskItem.Finish(true);
                }
                else
                {
                    taskItem.Finish(false);
                }

            }
        }
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public void Reward()
    {
        
        // Only taskID is filled; the other TaskEventArgs fields keep their default 0 or null.
        TaskEventArgs taskEventArgs = new TaskEventArgs();
        taskEventArgs.taskID = taskID;
        MonoSingletion<TaskManager>.Instance.GetReward(taskEventArgs);
    }
}
