using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-memory game state: the logged-in role, the server tables HTTPDate fills, the scene tables
/// and the runtime counters. Every collection exists from the start, because HTTPDate only Adds
/// into them.
/// </summary>
public class DataManager : PureSingleton<DataManager>
{
    /// <summary>
    /// 看广告奖励的编号（FinishedEvent）
    /// </summary>
    public static class EventFinished
    {
        /// <summary>
        /// 市场：VungleAd calls ShichangItem.OnAdFinished for this code
        /// </summary>
        public const int ShiChang = 19;
    }

    public XRole CurRole;
    /// <summary>
    /// 货架：key = slot 1..shelfnum, consecutive
    /// </summary>
    public Dictionary<int, XItem> DicItem = new Dictionary<int, XItem>();
    /// <summary>
    /// 背包：key = dog cfgid
    /// </summary>
    public Dictionary<int, XItem> DicProItems = new Dictionary<int, XItem>();
    public Dictionary<int, XDebris> DicDebris = new Dictionary<int, XDebris>();
    /// <summary>
    /// key = dog grade
    /// </summary>
    public Dictionary<int, XPrice> DicPrice = new Dictionary<int, XPrice>();
    /// <summary>
    /// key = rival slot 1..4
    /// </summary>
    public Dictionary<int, XRace> DicRace = new Dictionary<int, XRace>();
    public Dictionary<int, XShiChang> DicShiChange = new Dictionary<int, XShiChang>();
    /// <summary>
    /// key = taskid
    /// </summary>
    public Dictionary<int, XTask> DicTask = new Dictionary<int, XTask>();
    /// <summary>
    /// 0-2 diamond top 3, 3-5 charm top 3, 6-8 points top 3
    /// </summary>
    public List<XRole> DictRanking = new List<XRole>();
    /// <summary>
    /// [0] diamond rank, [1] charm rank, [2] points rank
    /// </summary>
    public List<int> selfRanking = new List<int>();
    /// <summary>
    /// Exists before login: Timer (on the persistent object) counts it down from the first scene.
    /// </summary>
    public XTime xTime = new XTime();
    public XWeekUpdate xWeekUpdate;
    public XDayUpdate xDayUpdate;

    /// <summary>
    /// Pet or box object of each shelf slot 1..30, null = empty
    /// </summary>
    public GameObject[] dicInsItem = new GameObject[31];
    /// <summary>
    /// Coin label of each shelf slot 1..30
    /// </summary>
    public GameObject[] dicGold = new GameObject[31];
    /// <summary>
    /// Building cfgid of each home building pos, 0 = none
    /// </summary>
    public int[] jianzhuCfgid = new int[9];
    public ShichangItem ShichangItem;

    /// <summary>
    /// 登录流程已完成
    /// </summary>
    public bool isFirstLogon;
    public bool isDengLu;
    public bool isComeBack;
    public bool IsGoHome;
    /// <summary>
    /// A window that must not be interrupted is open
    /// </summary>
    public bool isCloseWin;
    public bool CleanState = true;
    public bool JiEState;
    public bool ischeck;
    public bool iszuanshi;
    public bool ismeili;
    public bool isjifen;
    /// <summary>
    /// 货架已满
    /// </summary>
    public bool isman;

    /// <summary>
    /// 1 main board, 2 homeland, 3 race, 4 leaving to PlayDog
    /// </summary>
    public int intCanves;
    /// <summary>
    /// PlayDog building: 2 pool, 3 canteen, 4 playground
    /// </summary>
    public int jzid;
    public int PlayIndex;
    public int openID;
    public int index;
    /// <summary>
    /// Reward code VungleAd.FinishedEvent pays after an ad
    /// </summary>
    public int FinishedEvent;
    public string GuideAudio;

    /// <summary>
    /// 每个箱子的秒数；clickreducetime runs it at 5
    /// </summary>
    public int speedTime = 10;
    public int LiveJIaZitime;
    public int hechengtime;
    /// <summary>
    /// -1 idle, 0 ends on the next tick
    /// </summary>
    public int doublegoldtime = -1;
    /// <summary>
    /// -1 idle, 0 ends on the next tick
    /// </summary>
    public int clickreducetime = -1;
    public int hangzangTime;
    public int jiETime;
    public int reqiqiuTime;
    public int xiangziyuTime;
    public int laohujiTime;
    public int raceTime;
    public int HintTime;
    public int DialogueTime;

    /// <summary>
    /// 更新时间记录：stamps xTime.logintime, which the new-day check compares with today.
    /// </summary>
    public void UpDateTime()
    {
        DateTime now = DateTime.Now;
        xTime.logintime = string.Format("{0}-{1}-{2} {3}", now.Year, now.Month, now.Day, now.ToLongTimeString());
    }

    /// <summary>
    /// 任务已领取（isfinish 0 in progress, 1 claimable, 2 claimed）
    /// </summary>
    public void FinishTask(int taskId)
    {
        DicTask[taskId].isfinish = 2;
    }

    /// <summary>
    /// Runs after every claim. A main task whose claim stepped targetnext past its last tier is
    /// finished: isfinish becomes 2 and 2 is returned, and the caller steps targetnext back onto the
    /// last tier. Any other task returns 0.
    /// </summary>
    public int FinishMainTask(XTask task)
    {
        List<int> tiers = Tiers(task.taskid);
        if (task.type != "mainTask" || tiers == null || task.targetnext < tiers.Count)
        {
            return 0;
        }
        task.isfinish = 2;
        return 2;
    }

    /// <summary>
    /// 每日任务进度+1；the target (as the task captions show it) makes it claimable.
    /// </summary>
    public void UpdateEveryTask(int taskId)
    {
        XTask task = DicTask[taskId];
        if (task.isfinish != 0)
        {
            return;
        }
        task.amount++;
        if (task.amount >= EveryTaskTarget(taskId))
        {
            task.isfinish = 1;
        }
    }

    /// <summary>
    /// 成就任务：targetnext = tiers claimed, awardtimes = tiers reached and not yet claimed. Tasks 28
    /// and 29 count in finishtimes; each tier of TaskData reached adds one claim. Tasks without a
    /// tier table earn one claim per call.
    /// </summary>
    public void UpdateMainTask(int taskId)
    {
        XTask task = DicTask[taskId];
        if (task.isfinish == 2)
        {
            return;
        }
        if (taskId == 28 || taskId == 29)
        {
            task.finishtimes++;
        }
        List<int> tiers = Tiers(taskId);
        if (tiers == null)
        {
            task.awardtimes++;
            return;
        }
        int next = task.targetnext + task.awardtimes;
        while (next < tiers.Count && Progress(task) >= tiers[next])
        {
            task.awardtimes++;
            next++;
        }
    }

    /// <summary>
    /// 周比赛任务（41-45）：each race win counts; DBTask.Amount wins make the box claimable.
    /// </summary>
    public void UpdateBiSaiTask()
    {
        foreach (XTask task in DicTask.Values)
        {
            if (task != null && task.type == "bisai" && task.isfinish == 0)
            {
                task.amount++;
                if (task.amount >= PureSingleton<ZTConfig>.instance.GetDBTask(task.taskid).Amount)
                {
                    task.isfinish = 1;
                }
            }
        }
    }

    /// <summary>
    /// 存储玩家背包物品穿戴状态
    /// </summary>
    public void UpdateShiPinState(int cfgid, bool isDress = true)
    {
        DicDebris[cfgid].ischuandai = isDress;
    }

    int EveryTaskTarget(int taskId)
    {
        switch (taskId)
        {
            case 5: return 5;
            case 6: return 20;
            case 7: return 50;
            case 8: return 100;
            case 9: return 200;
            case 11: return 2;
            case 12: return 5;
            default: return 1;
        }
    }

    List<int> Tiers(int taskId)
    {
        switch (taskId)
        {
            case 21: return TaskData.Grade;
            case 23: return TaskData.DogGrade;
            case 24: return TaskData.nobilityDog;
            case 27: return TaskData.DogUp;
            case 28: return TaskData.bisaiTimes;
            case 29: return TaskData.jifenNum;
            default: return null;
        }
    }

    int Progress(XTask task)
    {
        switch (task.taskid)
        {
            case 21: return CurRole.grade;
            case 24: return CurRole.haveguizu;
            case 23:
            case 27: return CurRole.doggrade;
            default: return task.finishtimes;
        }
    }
}
