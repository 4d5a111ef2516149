/*
 * Drives the daily sign-in panel for task 2. Start sets the caption from that task's config and
 * asks DisposeAction.JudgeSignTimes for a day value from now and the last sign time. A value of 0
 * shows the signed state. Any other value shows a reward of earnings times 20 and binds the sign
 * button. The click records the sign-in through DisposeAction.Sign, moves the task item and
 * finishes task 2.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SignTime : MonoBehaviour
{
    /// <summary>
    /// 总的签到天数
    /// </summary>
    int signNum;
    /// <summary>
    /// 今天
    /// </summary>
    System.DateTime today;
    /// <summary>
    /// 签到的今天
    /// </summary>
    System.DateTime signDataing;
    /// <summary>
    /// 签到按钮
    /// </summary>
    Button sign;
    /// <summary>
    /// 已经签到
    /// </summary>
    Transform alreadySign;
    /// <summary>
    ///  第几天
    /// </summary>
    int times;

    /// <summary>
    /// Reward panel; its child 1 holds the txt_num amount text.
    /// </summary>
    Transform award;
    // Start is called before the first frame update
    void Start()
    {
        sign = transform.GetChild(4).GetChild(0).GetComponent<Button>();
        alreadySign = transform.GetChild(4).GetChild(2);

        // The sign-in task is key 2 in DicTask, and its taskid selects the config row whose
        // Describe becomes the caption.
        XTask data = PureSingleton<DataManager>.instance.DicTask[2];
        DBTask dBTask= PureSingleton<ZTConfig>.instance.GetDBTask(data.taskid);
        transform.Find("txt_Caption").GetComponent<Text>().text = dBTask.Describe;

        DateTime now = System.DateTime.Now;
        DateTime lastSignTime = GTTools.StringToTime(PureSingleton<DataManager>.instance.CurRole.signdata);//上次签到的时间

        times = PureSingleton<DisposeAction>.instance.JudgeSignTimes(now, lastSignTime);         //判断签到天数
        award = transform.Find("award");
        // With times 0 no listener is added, so the button cannot sign again on that day.
        if (times==0)
        {
            transform.Find("baseboard/jiangli").gameObject.SetActive(false);
            alreadySign.gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
            award.GetChild(1).gameObject.SetActive(true);
            // Example: earnings 50 shows the formatted form of 1000.
            award.GetChild(1).Find("txt_num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.earnings * 20);
            sign.onClick.AddListener(OnBtnGetRewordClick);
        }

    }
    public void OnBtnGetRewordClick()
    {
        alreadySign.gameObject.SetActive(true);
        // Values 1 to 6 continue the streak with that day. Anything else, such as 7 or a negative
        // value, zeroes signnum and signs day 1.
        if (times >0&&times<7)
        {
            Debug.Log("累签");
            PureSingleton<DisposeAction>.instance.Sign(PureSingleton<DataManager>.instance.CurRole.signnum, times);
        }
        else
        {
            PureSingleton<DataManager>.instance.CurRole.signnum = 0;
            PureSingleton<DisposeAction>.instance.Sign(PureSingleton<DataManager>.instance.CurRole.signnum, 1);

        }
        MonoSingletion<TaskManager>.Instance.TaskItemMove(gameObject);


        PureSingleton<DataManager>.instance.FinishTask(2);
    }
    /// <summary>
    /// 是否是同一天
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    bool IsOneDay(DateTime t1, DateTime t2)
    {
        // Compares only the calendar date, so 23:59 and 00:01 on the same day count as one day.
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }
    /// <summary>
    /// 判断相差几天
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    int DifferDay(DateTime t1, DateTime t2)
    {
        // TimeSpan.Days truncates: 1 day 23 hours gives 1, and a t2 earlier than t1 gives a
        // negative count.
        TimeSpan timeSpan = t2 - t1;
        return timeSpan.Days;
    }
    /// <summary>
    /// 是否需要清除数据
    /// </summary>
    /// <returns></returns>
    bool NeedClean()
    {
        if (signNum >= 30) return true;//签满一个月 重新计数
        return false;
    }
}
