/*
 * On Start, registers every DicTask entry of type "mainTask" with TaskManager and then runs
 * CheckTask once. Entries with awardtimes of 1 or more are registered first, then those with
 * awardtimes 0. Null entries and negative awardtimes are skipped.
 */
using UnityEngine;
/// <summary>
/// 成就任务
/// </summary>
public class MainTask : MonoSingletion<MainTask>  //目前没有成就任务
{
    public void Start()
    {
        GetMainTasks();


    }

    private void GetMainTasks()
    {
        foreach (var item in PureSingleton<DataManager>.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "mainTask" && item.Value.awardtimes >= 1) //有任务
            {

                MonoSingletion<TaskManager>.Instance.GetTask(item.Key);
            }

        }
        // A second pass keeps the order: tasks with awards still to claim come before claimed
        // ones.
        foreach (var item in PureSingleton<DataManager>.instance.DicTask)
        {
            if (item.Value != null && item.Value.type == "mainTask" && item.Value.awardtimes == 0)
            {
                MonoSingletion<VungleAd>.GetInstance().DebugLog("已领取" + item.Key);
                MonoSingletion<TaskManager>.Instance.GetTask(item.Key);
            }


        }
        MonoSingletion<TaskManager>.Instance.CheckTask();
    }
}
