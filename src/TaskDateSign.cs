using System;
using UnityEngine;

/// <summary>
/// 签到日历（任务窗口的 DateView）：child i is day i+1 of the month; its first child marks the day as signed.
/// </summary>
public class TaskDateSign : MonoSingletion<TaskDateSign>
{
    void Start()
    {
        UpdateTime(PureSingleton<DataManager>.instance.CurRole.signnum);
    }

    public void UpdateTime(int signnum)
    {
        DateTime now = DateTime.Now;
        for (int i = 0; i < DateTime.DaysInMonth(now.Year, now.Month); i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(i < signnum);
        }
    }
}
