using UnityEngine;

/// <summary>
/// 签到日历：child i is day i+1 of the streak; its first child marks the day as signed.
/// </summary>
public class TaskDateSign : MonoSingletion<TaskDateSign>
{
    public void UpdateTime(int signnum)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(i < signnum);
        }
    }
}
