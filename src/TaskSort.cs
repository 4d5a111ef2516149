/*
 * Drives the home-screen task banner. Start wires the buttons, runs two progress checks, then
 * calls Init, which asks TaskSortAction for the first task whose reward can be collected, falls
 * back to the first unfinished one, and shows the Get or Go panel with its text. GetAwake collects
 * a reward: it updates the task record in DataManager and pays through GetReward, or through Sigin
 * and Sign for the sign-in task 2, with a gold or diamond fly-in, then calls Init again. GoTask
 * sends an unfinished task to a shop, race, upgrade box or scene. Every Init rewrites the picked
 * task fields, and the button handlers read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TaskSort : MonoSingletion<TaskSort>
{
    //获取奖励
    private Transform Get;
    //去完成
    private Transform Go;
    /// <summary>
    /// Button and label of the Get panel, found under Get/mask in Start; GetAwake is wired to this
    /// button.
    /// </summary>
    private Button Btn_GetTask;
    private Text txt_GetDes;
    private Button Btn_GoTask;
    private Text txt_GoDes;
    //可获取的
    private DBTask _dBTask;
    /// <summary>
    /// Claimable pick: xTask is the player's record and GetdBTaskSort its banner row, both set by
    /// the first pass of TaskSortAction. _dBTask is the task config, looked up in Init only when
    /// xTask is found, so GetAwake relies on the Get panel being the one shown.
    /// </summary>
    private XTask xTask;
    private DBTaskSort GetdBTaskSort;
    //未完成的
    private XTask GoxTask;
    private DBTaskSort GodBTaskSort;
    /// <summary>
    /// Hint object from UI/Click, created at most once by CreatClick and destroyed when the current
    /// task no longer calls for it or the player acts on it.
    /// </summary>
    private GameObject click;
    //领取奖励数量
    private float AwardNum;

    /// <summary>
    /// Shared by Init and ShowTimes: Init clears it and ShowTimes appends to it, so ShowTimes gives
    /// the right text only after that clear.
    /// </summary>
    private StringBuilder stringBuilder = new StringBuilder(64);

    private Transform note;
    private Transform targetGold;
    private Transform targetDia;
    private AsyncOperation aync;
    /// <summary>
    /// Raised by LoadScence so that further taps in GoTask do not start a second scene load.
    /// </summary>
    private bool isdianji;
    void Start()
    {
        // The child paths are fixed. Get/mask/Btn_GetTask and Go/mask/Btn_GoTask hold the two
        // buttons and their text children. Note/Note/targetGold and targetdia under the UIButten
        // canvas are the points the coin and diamond effects fly to.
        Get = transform.Find("Get");
        Go = transform.Find("Go");
        Btn_GetTask = transform.Find("Get/mask/Btn_GetTask").GetComponent<Button>();
        txt_GetDes = Btn_GetTask.transform.Find("txt_GetDes").GetComponent<Text>();
        Btn_GoTask = transform.Find("Go/mask/Btn_GoTask").GetComponent<Button>();
        txt_GoDes = Btn_GoTask.transform.Find("txt_GoDes").GetComponent<Text>();

        //开启任务界面
        Get.Find("Btn_Get").GetComponent<Button>().onClick.AddListener(OpenTask);
        // Both panels' open buttons lead to the same task window.
        Go.Find("Btn_Go").GetComponent<Button>().onClick.AddListener(OpenTask);
        //领取
        Btn_GetTask.onClick.AddListener(GetAwake);
        //未完成前往
        Btn_GoTask.onClick.AddListener(GoTask);

        targetGold = MonoSingletion<UIButten>.Instance.UICanvas.Find("Note/Note/targetGold");
        targetDia = MonoSingletion<UIButten>.Instance.UICanvas.Find("Note/Note/targetdia");
        note = transform.Find("note");
        // Progress checks run once at start, before Init builds the banner, so it shows them.
        UpdateTask();
        Init();
    }
    //执行检测任务的函数
    private void UpdateTask()
    {
        // A top-three rank in selfRanking[0] advances task 4; a mood value of 100 or more advances
        // task 10.
        if (DataManager.instance.selfRanking[0] <= 3)
        {
            DataManager.instance.UpdateEveryTask(4);
        }
        if (DataManager.instance.CurRole.moodvalue >= 100)
        {
            DataManager.instance.UpdateEveryTask(10);
        }
    }
    void OpenTask()
    {
        MonoSingletion<UIButten>.Instance.ShowTask();
    }

    public void Init()
    {
        // The picks are cleared first so that stale ones from the last call are not reused. If
        // TaskSortAction finds nothing, both panels keep their previous active state and text.
        stringBuilder.Clear();
        xTask = null;
        GoxTask = null;
        _dBTask = null;
        TaskSortAction();
        // At most one of the two branches runs, because TaskSortAction looks for an unfinished
        // task only when no claimable one exists.
        if (xTask != null)
        {
            _dBTask = ZTConfig.instance.GetDBTask(xTask.taskid);
            Go.gameObject.SetActive(false);
            Get.gameObject.SetActive(true);
            stringBuilder.Append("领取 ");
            stringBuilder.Append(GetdBTaskSort.Describe);
            stringBuilder.Append(" 奖励");
            txt_GetDes.text = stringBuilder.ToString();
            // The first-time hint appears only for the row with CfgId 1, while isfirstclick holds
            // and step is at least 8; in any other case an old hint is removed.
            if (GetdBTaskSort.CfgId == 1 && DataManager.instance.CurRole.isfirstclick && DataManager.instance.CurRole.step >= 8)
            {
                CreatClick();
            }
            else
            {
                if (click)
                {
                    GameObject.Destroy(click);
                }
            }
        }
        if (GoxTask != null)
        {
            Go.gameObject.SetActive(true);
            Get.gameObject.SetActive(false);
            txt_GoDes.text = ShowTimes(GodBTaskSort);
            // The same applies to the unfinished row with CfgId 18 while issecondclick holds;
            // GoTask clears that flag when the player opens a race.
            if (GodBTaskSort.CfgId == 18&&DataManager.instance.CurRole.issecondclick)
            {
                 CreatClick();
            }
            else
            {
                if (click)
                {
                    GameObject.Destroy(click);
                }
            }
        }
    }



    private string ShowTimes(DBTaskSort dBTaskSort)
    {
        // Totals for tasks 5 to 12 are fixed in the code: TaskID 6 with amount 7 gives the
        // description followed by (7/20). Tasks 28 and 29 count finishtimes against TaskData
        // tables indexed by TargetNext. Any TaskID from 41 up uses the config Amount. All other
        // ids show the description alone.
        XTask xTask = DataManager.instance.DicTask[dBTaskSort.TaskID];
        DBTask dBTask = ZTConfig.instance.GetDBTask(dBTaskSort.TaskID);
        if (dBTaskSort.TaskID == 5)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/5)");
        }
        else if (dBTaskSort.TaskID == 6)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/20)");
        }
        else if (dBTaskSort.TaskID == 7)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/50)");
        }
        else if (dBTaskSort.TaskID == 8)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/100)");
        }
        else if (dBTaskSort.TaskID == 9)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/200)");
        }
        else if (dBTaskSort.TaskID == 11)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/2)");
        }
        else if (dBTaskSort.TaskID == 12)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(").Append(xTask.amount).Append("/5)");
        }
        else if (dBTaskSort.TaskID == 28)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(")
                .Append(xTask.finishtimes).Append("/");
            stringBuilder.Append(TaskData.bisaiTimes[dBTaskSort.TargetNext]).Append(")");
        }
        else if (dBTaskSort.TaskID == 29)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(")
                .Append(xTask.finishtimes).Append("/");
            stringBuilder.Append(TaskData.jifenNum[dBTaskSort.TargetNext]).Append(")");
        }
        else if (dBTaskSort.TaskID >= 41)
        {
            stringBuilder.Append(GodBTaskSort.Describe).Append("(")
                .Append(xTask.amount).Append("/");
            stringBuilder.Append(dBTask.Amount).Append(")");
        }
        else
        {
            stringBuilder.Append(GodBTaskSort.Describe);
        }
        return stringBuilder.ToString();
    }
    //获取奖励
    private void GetAwake()
    {
        // Task 2 is the daily sign-in. It pays through Sigin instead of GetReward and refreshes
        // the banner. On the first claim it also clears isfirstclick and the hint. It then returns
        // before the generic steps below.
        if (_dBTask.TaskID == 2)
        {
            Sigin();
            Init();
            if (DataManager.instance.CurRole.isfirstclick)
            {
                DataManager.instance.CurRole.isfirstclick = false;
                Destroy(click);
            }
            return;
        }
        // everyday and bisai tasks are closed through FinishTask. A mainTask uses up one
        // collectable reward; when its record's isfinish is 0, it first moves targetnext to the
        // next stage, so GetReward below already sees the new stage.
        if (_dBTask.Type == "everyday")
        {
            DataManager.instance.FinishTask(_dBTask.TaskID);
        }
        else if (_dBTask.Type == "mainTask")
        {
            if (xTask.isfinish==0)
            {
                DataManager.instance.DicTask[_dBTask.TaskID].targetnext++;
            }
            DataManager.instance.DicTask[_dBTask.TaskID].awardtimes--;
            
        }
        else if (_dBTask.Type == "bisai")
        {
            DataManager.instance.FinishTask(_dBTask.TaskID);
        }
        // GetReward reads _dBTask, so it must run before Init replaces the picks.
        GetReward();
        //判断任务是否结束，如果结束则检测目标进度是否完成，完成则目标进度+1重新设置次数可领取次数
        if (DataManager.instance.FinishMainTask(DataManager.instance.DicTask[_dBTask.TaskID]) == 2)//任务检测完成，说明任务全部完成
        {
            DataManager.instance.DicTask[_dBTask.TaskID].targetnext--;//由于FinishMainTask中对目标进度进行了加1操作，为了能再领取任务，进度-1
        }
        // Picking again here moves the banner on to the next claimable or unfinished task.
        Init();
    }
    private void CreatClick()
    {
        // Guarded so that repeated Init calls do not stack hint objects. The hint is placed over
        // the Get panel even when it marks the Go task.
        if (click == null)
        {
            click = GameObject.Instantiate(Resources.Load<GameObject>("UI/Click"));
            click.transform.SetParent(GameControl.GetInstance().UIScene1);
            click.transform.position = Get.transform.position;
            click.transform.localScale = Vector3.one;
        }
    }
    private void Sigin()
    {
        // JudgeSignTimes gives the number of days since the stored signdata. A gap of 1 to 6 days
        // continues the streak by that gap. Any other gap, 0 or 7 and more, restarts it by
        // resetting signnum and signing one day.
        DateTime signNow = DateTime.Now;
        DateTime lastSignTime = GTTools.StringToTime(DataManager.instance.CurRole.signdata);
        int signTimes = DisposeAction.instance.JudgeSignTimes(signNow, lastSignTime);//检测此次签到和上次签到相差的天数
        if (signTimes > 0 && signTimes < 7)
        {
            Sign(DataManager.instance.CurRole.signnum, signTimes);
        }
        else
        {
            DataManager.instance.CurRole.signnum = 0;
            Sign(DataManager.instance.CurRole.signnum, 1);
        }
        DataManager.instance.FinishTask(2);
    }
    public void Sign(int signTimes, int times)
    {
        DateTime signNow = DateTime.Now;
        int alertType = 0;
        // The streak is walked from signTimes up to targetDay, one day for each DicSign key it
        // meets in enumeration order. With keys in ascending order, signnum 5 and times 3 give
        // targetDay 8. Keys 5, 6 and 7 step the count to 6, 7 and 8: day 7 sets alertType 1, days
        // 6 and 8 bring signNums to 2, and key 8 breaks.
        int targetDay = signTimes + times;//要签到到第几天
        int monthDays = DateTime.DaysInMonth(signNow.Year, signNow.Month);//当前月份有多少天
        int signNums = 0;
        //钱或玩具
        foreach (KeyValuePair<int, DBSign> item in ZTConfig.instance.DicSign)
        {
            if (item.Key == signTimes)
            {
                if (item.Key >= targetDay)
                {
                    break;
                }
                signTimes++;
                // Days 7, 15 and 21 are milestones, as is a day past 21 that is the last day of
                // the month; each sets alertType, and a later milestone in the same walk replaces
                // an earlier one. Every other day counts toward signNums.
                switch (signTimes)
                {
                    case 7:
                        alertType = 1;//领取皮肤或者道具
                        break;
                    case 15:
                        alertType = 2;//领取皮肤或者道具
                        break;
                    case 21:
                        alertType = 3;//领取皮肤或者道具
                        break;
                    default:
                        if (signTimes > 21 && signTimes == monthDays)
                        {
                            alertType = 4;//领取皮肤或者道具              
                        }
                        else
                        {
                            signNums++;
                        }
                        break;
                }
            }
        }
        // The new streak and today's long date are stored; Sigin parses this date back with
        // GTTools.StringToTime on the next claim.
        DataManager.instance.CurRole.signnum = targetDay;
        DataManager.instance.CurRole.signdata = DateTime.Now.ToLongDateString();
        // Without a milestone the payout is gold, signNums × earnings × 20, so 2 plain days at
        // earnings 1.5 give 60. With a milestone, signNums goes to the matching RandomDebris call
        // instead.
        if (alertType == 0)
        {
            
            double gold = signNums * DataManager.instance.CurRole.earnings * 20d;
            DataManager.instance.CurRole.goldnum += gold;
            AwardNum = (float)gold;
            GoldEffect();
        }
        else if (alertType == 1)
        {
            RandomDebris.instance.RandomShiPin(signNums);
        }
        else if (alertType == 2)
        {
            RandomDebris.instance.RandomwanJu(signNums);
        }
        else if (alertType == 3)
        {
            RandomDebris.instance.RandomGuiZu(signNums);
        }
        else if (alertType == 4)
        {
            RandomDebris.instance.RandomJianzhu(signNums);
        }
    }
    //金币动画
    private void GoldEffect()
    {
        AudioController.Instance.SoundPlay("paoquanGold", 1f);//金币声音
        // The coin effect starts at the note transform and BezierDrawLine sends it toward
        // targetGold. The popup shows AwardNum and is destroyed after one second. PlayGold is
        // queued through TimerManager with a delay of 600.
        GameObject gold = EffectAction.instance.CreatEffectOnce("jinbiyidong", .6f, true, 1f);
        gold.transform.SetParent(GameControl.Instance.UIScene1);
        gold.transform.position = note.position;
        gold.transform.transform.localScale = Vector3.one;
        gold.GetComponent<BezierDrawLine>().Init(1, null, targetGold);
        GameObject goldPopup = Instantiate(Resources.Load<GameObject>("UI/HomeGold"));
        goldPopup.transform.SetParent(GameControl.Instance.UIScene1);
        goldPopup.transform.localScale = Vector3.one * .8f;
        goldPopup.transform.Find("Image/txt_gold").GetComponent<Text>().text = "+" + Transition.instance.ChangeChinese(AwardNum);
        goldPopup.transform.position = transform.position;
        Destroy(goldPopup, 1);
        TimerManager.instance.doOnce(600, new Handler(PlayGold));
    }
    private void PlayGold()
    {
        MonoSingletion<UIButten>.Instance.PlayGold();
    }
    //钻石动画
    private void DiaEffect()
    {
        AudioController.Instance.SoundPlay("zuanshi", 1f);//钻石声音
        // Mirrors GoldEffect with the diamond sound, effect type 2, the targetDia destination and
        // the UI/diaTask popup.
        GameObject dia = EffectAction.instance.CreatEffectOnce("zuanshiyidong", .6f, true, 1f);
        dia.transform.SetParent(GameControl.Instance.UIScene1);
        dia.transform.position = note.position;
        dia.transform.transform.localScale = Vector3.one;
        dia.GetComponent<BezierDrawLine>().Init(2, null, targetDia);
        GameObject diaPopup = Instantiate(Resources.Load<GameObject>("UI/diaTask"));
        diaPopup.transform .SetParent(GameControl.Instance.UIScene1);
        diaPopup.transform .localScale = Vector3.one * .8f;
        diaPopup.transform .Find("Image/txt_gold").GetComponent<Text>().text = "+" + Transition.instance.ChangeChinese(AwardNum );
        diaPopup.transform.position = transform.position;
        Destroy(diaPopup, 1);
        TimerManager.instance.doOnce(600, new Handler(PlayDia));
    }
    private void PlayDia()
    {
        MonoSingletion<UIButten>.Instance.PlayDia();
    }
    private void GetReward()
    {
        //钻石
        if (_dBTask.AwardTypeID == "diamond")
        {
            DataManager.instance.CurRole.diamondnum += _dBTask.Award;
            AwardNum = _dBTask.Award;
            DiaEffect();
        }
        else if (_dBTask.AwardTypeID == "gold")
        {
            // Gold is scaled by the role's earnings: Award 100 at earnings 1.5 gives 150.
            float gold = (float)(_dBTask.Award * DataManager.instance.CurRole.earnings);
            DataManager.instance.CurRole.goldnum += gold;
            AwardNum = gold;
            GoldEffect();

        }
        //狗万能碎片
        else if (_dBTask.AwardTypeID == "pro")
        {
            RandomDebris.instance.RandomPro();
        }
        //狗被动碎片，会随机所有狗
        else if (_dBTask.AwardTypeID == "Allpro")
        {
            RandomDebris.instance.RandomAllPro();
        }
        else if (_dBTask.AwardTypeID == "jianzhu")
        {
            RandomDebris.instance.RandomJianzhuTask();
        }
        else if  (_dBTask.AwardTypeID=="wanjuAddyao")
        {
            RandomDebris.instance.RandomBisaiPro();
        }
        else if (_dBTask.AwardTypeID == "zhuangshi")
        {
            if (_dBTask.TaskID == 44)
            {
                RandomDebris.instance.RandomZhuangShiDebris(10);
            }
            //随机归组三分钟
            else if (_dBTask.TaskID == 45)
            {
                RandomDebris.instance.RandomGuiZuTask();
            }
            else if (_dBTask.TaskID == 28)
            {
                // Tasks 28 and 29 pay by the stage in targetnext, read after GetAwake's increment.
                // The last stage, 4 for task 28 and 5 for task 29, also closes the task through
                // FinishTask. Stage 2 of task 28 also sets isludeng.
                int targetNext = DataManager.instance.DicTask[28].targetnext;
                if (targetNext == 1)
                {
                    RandomDebris.instance.RandomBisai1(1);
                }
                else if (targetNext == 2)
                {
                    DataManager.instance.CurRole.isludeng = true;
                    RandomDebris.instance.RandomBisai1(5);
                }
                else if (targetNext == 3)
                {
                    RandomDebris.instance.RandomBisai1(10);
                }
                else if (targetNext == 4)
                {
                    RandomDebris.instance.RandomBisai1(30);
                    DataManager.instance.FinishTask(_dBTask.TaskID);
                }
            }
            else if (_dBTask.TaskID == 29)
            {
                int targetNext = DataManager.instance.DicTask[29].targetnext;
                if (targetNext == 1)
                {
                    RandomDebris.instance.RandomZhuangShiDebris(10);
                }
                else if (targetNext == 2)
                {
                    RandomDebris.instance.RandomZhuangShiDebris(20);
                }
                else if (targetNext == 3)
                {
                    RandomDebris.instance.RandomGuiZuTask();
                }
                else if (targetNext == 4)
                {
                    RandomDebris.instance.RandomZhuangShiDebris(40);
                }
                else if (targetNext == 5)
                {
                    RandomDebris.instance.RandomZhuangShiDebris(50);
                    DataManager.instance.FinishTask(_dBTask.TaskID);
                }
            }
        }
        GameControl.Instance.Red();
    }

    //检测并点击未完成任务
    private void GoTask()
    {
        // Homestead tasks 3, 10 and 11 need step above 10 and a doggrade of at least 6. They set
        // jzid, 4 for tasks 3 and 10 and 2 for task 11, before loading the PlayDog scene. Task ids
        // that match no branch do nothing.
        if (GoxTask.taskid == 3 || GoxTask.taskid == 10)
        {
            if (DataManager.instance.CurRole.step <= 10 || DataManager.instance.CurRole.doggrade < 6)
            {
                GlobalManager.Instance.OpenHint("家园未开启！", 0, null);
                return;
            }
            if (isdianji)
            {
                return;
            }
            DataManager.instance.jzid = 4;
            StartCoroutine(LoadScence());
            
        }
        else if(GoxTask.taskid == 11)
        {
            if (DataManager.instance.CurRole.step <= 10 || DataManager.instance.CurRole.doggrade < 6)
            {
                GlobalManager.Instance.OpenHint("家园未开启！", 0, null);
                return;
            }
            if (isdianji)
            {
                return;
            }
            DataManager.instance.jzid = 2;
            StartCoroutine(LoadScence());
           
        }
        else if (GoxTask.taskid == 4 || GoxTask.taskid == 5 || GoxTask.taskid == 24 || GoxTask.taskid == 26)
        {
            MonoSingletion<UIButten>.Instance.ShowShop();
        }
        //12赛跑，28，29赢得比赛奖励，41使用道具，42赠送好友，参加比赛43,装饰屋 44,赢得比赛，45,赢得比赛
        else if (GoxTask.taskid == 12 || GoxTask.taskid == 28||GoxTask.taskid==29||GoxTask.taskid==41|| GoxTask.taskid == 42 || GoxTask.taskid == 43 || GoxTask.taskid == 44||GoxTask.taskid==45)
        {
            // Race tasks need step of at least 15; opening a race also clears the second-click
            // hint and its flag.
            if (DataManager.instance.CurRole.step < 15)
            {
                GlobalManager.Instance.OpenHint("赛场未开启！", 0, null);
                return;
            }
            if (click)
            {
                DataManager.instance.CurRole.issecondclick = false;
                Destroy(click);
            }
            MonoSingletion<UIButten>.Instance.OpenRace();
        }
        else if (GoxTask.taskid == 22)
        {
            MonoSingletion<UIButten>.Instance.ShowUpgradeBox(); ;
        }
    }
    IEnumerator LoadScence()
    {
        // The flag is raised first so that GoTask ignores later taps. intCanves is set to 4, and
        // timers, the pool and the outer buttons are handled before the load starts.
        isdianji = true;
        DataManager.instance.intCanves = 4;
        TimerManager.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        MonoSingletion<UIButten>.Instance.OuterBtnMove();
        SceneManager.LoadSceneAsync("PlayDog");
        yield return aync;
    }

    public void TaskSortAction()
    {
        // The first pass looks for something to collect in DicTaskSort order, so the first match
        // wins. Sign-in task 2 is claimable while its isfinish is 0. Other everyday and non-main
        // tasks are claimable when isfinish is 1. A main task is claimable when awardtimes is at
        // least 1 and the row's TargetNext equals the record's targetnext, so only the row for the
        // current stage is shown.
        foreach (var item in ZTConfig.instance.DicTaskSort)
        {
            // This local xTask hides the field of the same name, which is why the picks are stored
            // through this.
            XTask xTask = DataManager.instance.DicTask[item.Value.TaskID];
            if (item.Value.Type == "everyday")
            {
                if (xTask.taskid == 2&&xTask.isfinish==0)
                {
                    this.xTask = xTask;
                    GetdBTaskSort = item.Value;
                    break;
                }

                if (xTask.isfinish == 1)
                {
                    this.xTask = xTask;
                    GetdBTaskSort = item.Value;
                    break;
                }
                else
                {
                    continue;
                }

            }
            else if (item.Value.Type == "mainTask")
            {
                //如果领取次数大于1并且目标进度即可领取索引和配置表索引相同
                
                if (xTask.awardtimes >= 1 && item.Value.TargetNext == xTask.targetnext)
                {
                    this.xTask = xTask;
                    GetdBTaskSort = item.Value;
                    break;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (xTask.isfinish==1)
                {
                    this.xTask = xTask;
                    GetdBTaskSort = item.Value;
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
        // Only when there is nothing to collect does the second pass pick the first unfinished
        // task. That is an everyday or other-type task with isfinish 0, or a main task at its
        // current stage with no rewards left and isfinish not 2.
        if (this.xTask == null)
        {
            foreach (var item in ZTConfig.instance.DicTaskSort)
            {
                XTask xTask = DataManager.instance.DicTask[item.Value.TaskID];
                if (item.Value.Type == "everyday")
                {
                    if (xTask.isfinish == 0)//未完成
                    {
                        this.GoxTask = xTask;
                        GodBTaskSort = item.Value;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (item.Value.Type == "mainTask")
                {
                    if (xTask.awardtimes == 0 && item.Value.TargetNext == xTask.targetnext && xTask.isfinish != 2)
                    {
                        this.GoxTask = xTask;
                        GodBTaskSort = item.Value;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    if (xTask.isfinish==0)
                    {
                        this.GoxTask = xTask;
                        GodBTaskSort = item.Value;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
    }
}
