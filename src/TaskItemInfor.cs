/*
 * Drives one row of the task list. Init looks up the row's config record, finds the child widgets
 * by path and wires the two buttons. It then draws the caption, reward icons and button state.
 * InitCaption builds the caption and claim counter and ends by calling InitAward; for tasks 28 and
 * 29, InitAward hands off to TaskAward, which shows the next tier's reward. A click on the get
 * button runs RewardClick, which updates the task counters in DataManager by task type, grants the
 * reward through GetReward, resets the buttons with Check(true) and redraws the caption. The go
 * button closes the task window and opens the screen or scene where the task can be done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System;
using UnityEngine.SceneManagement;
using System.Text;

public class TaskItemInfor : MonoBehaviour {
    /// <summary>
    /// The player's task record: progress (amount, finishtimes), tier index (targetnext), pending
    /// claims (awardtimes) and finish state (isfinish).
    /// </summary>
    XTask _xTask;
    /// <summary>
    /// Config row for this task, looked up once in Init by taskid; every later method reads its
    /// ids, types and amounts.
    /// </summary>
    DBTask _dBTask;
    Text txt_Caption;
    Text txt_num;
    Transform Btn_Get;
    Transform Btn_GoFinish;
    Transform alreadyFinish;
    Transform award;
    DBTaskAward dBTaskAward;
    Transform box;
    /// <summary>
    /// Set once LoadScence starts, so further taps on the go button do not start a second scene
    /// load.
    /// </summary>
    bool isdianji;
    /// <summary>
    /// Reused buffer for the caption, cleared at the start of each InitCaption.
    /// </summary>
    StringBuilder stringBuilder = new StringBuilder(64);
    private AsyncOperation aync;

    /// <summary>
    /// The prefab must contain children at these paths; if a Find returns null, the chained
    /// GetComponent calls throw. Captions and awards are drawn before Check, so the first visible
    /// state is complete.
    /// </summary>
    public void Init(XTask xTask)
    {
        _xTask = xTask;
        _dBTask = PureSingleton<ZTConfig>.instance.GetDBTask(xTask.taskid);
        //初始化组件
        Btn_Get = transform.Find("Btn/Btn_Get");
        Btn_GoFinish = transform.Find("Btn/Btn_GoFinish");
        // The third child of Btn is the received marker, which Accomplish switches on.
        alreadyFinish = transform.Find("Btn").GetChild(2);
        award = transform.Find("award");
        transform.Find("icon_item").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", _dBTask.Icon);
        txt_num = transform.Find("txt_num").GetComponent<Text>();
        txt_Caption = transform.Find("txt_Caption").GetComponent<Text>();
        //绑定按钮事件
        Btn_Get.GetComponent<Button>().onClick.AddListener(RewardClick);
        // ButtonEffect is added at runtime to both buttons.
        Btn_Get.gameObject.AddComponent<ButtonEffect>();
        Btn_GoFinish.gameObject.AddComponent<ButtonEffect>();
        Btn_GoFinish.GetComponent<Button>().onClick.AddListener(GoFinishTask);
        //按钮刷新
        InitCaption();
        // Called without isMove, so Check only sets the buttons and never asks TaskManager to move
        // the row.
        Check();
    }

    /// <summary>
    /// 初始化任务奖励
    /// </summary>
    private void InitAward()
    {
        // Tasks 28 and 29 take their reward from a per-tier table, so they return here and leave
        // the fixed award slots untouched.
        if (_dBTask.TaskID == 28 || _dBTask.TaskID == 29)
        {
            TaskAward();
            return;
        }
        // The gold amount scales with the role's earnings. For example, Award1Num 3 with earnings
        // 1000 passes 3000 to ChangeChinese.
        if (_dBTask.Award1ID == "gold")
        {
            award.GetChild(1).gameObject.SetActive(true);
            award.GetChild(1).Find("txt_num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.earnings * _dBTask.Award1Num);
        }
        else if (_dBTask.Award1ID == "diamond")
        {
            award.GetChild(2).gameObject.SetActive(true);
            award.GetChild(2).Find("txt_num").GetComponent<Text>().text = _dBTask.Award1Num.ToString();
        }
        else
        {
            // Slot 0 holds up to three icon and number pairs; the second and third are hidden when
            // their ids are null.
            award.GetChild(0).gameObject.SetActive(true);
            award.GetChild(0).GetChild(0).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", _dBTask.Award1ID);
            award.GetChild(0).GetChild(0).Find("txt_num").GetComponent<Text>().text = _dBTask.Award1Num.ToString();
            if (_dBTask.AwardID2 != null)
            {
                award.GetChild(0).GetChild(1).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", _dBTask.AwardID2);
                award.GetChild(0).GetChild(1).Find("txt_num").GetComponent<Text>().text = _dBTask.Award2Num.ToString();
            }
            else
            {
                award.GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
            if (_dBTask.AwardID3 != null)
            {
                award.GetChild(0).GetChild(2).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", _dBTask.AwardID3);
                award.GetChild(0).GetChild(2).Find("txt_num").GetComponent<Text>().text = _dBTask.Award3Num.ToString();
            }
            else
            {
                award.GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
        }
    }

    private void TaskAward()
    {
        // The tier is targetnext + 1, so the row shows the reward for the tier being worked
        // towards. For example, targetnext 0 shows tier 1's reward.
        int tier = PureSingleton<DataManager>.instance.DicTask[_xTask.taskid].targetnext + 1;
        dBTaskAward = PureSingleton<ZTConfig>.instance.GetTaskAward(_xTask.taskid, tier);
        // If no award row exists for that tier, the award widgets are left as they were.
        if (dBTaskAward==null)
        {
            return;
        }
        award.GetChild(0).gameObject.SetActive(true);
        award.GetChild(0).GetChild(0).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", dBTaskAward.Award1ID);
        award.GetChild(0).GetChild(0).Find("txt_num").GetComponent<Text>().text = dBTaskAward.Award1Num.ToString();
        if (dBTaskAward.AwardID2 != null)
        {
            // Re-activates the slot, so a slot hidden while an earlier tier was drawn shows again
            // when this row is redrawn after a claim.
            award.GetChild(0).GetChild(1).gameObject.SetActive(true);
            award.GetChild(0).GetChild(1).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", dBTaskAward.AwardID2);
            award.GetChild(0).GetChild(1).Find("txt_num").GetComponent<Text>().text = dBTaskAward.Award2Num.ToString();
        }
        else
        {
            award.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        if (dBTaskAward.AwardID3 != null)
        {
            award.GetChild(0).GetChild(2).gameObject.SetActive(true);
            award.GetChild(0).GetChild(2).Find("icon").GetComponent<Image>().sprite = MyAtlasManager.Instance().LoadSprite("TuBiaoSpriteAtlas", dBTaskAward.AwardID3);
            award.GetChild(0).GetChild(2).Find("txt_num").GetComponent<Text>().text = dBTaskAward.Award3Num.ToString();
        }
        else
        {
            award.GetChild(0).GetChild(2).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the caption from the task id, writes it and the claim counter, then refreshes the
    /// award icons. Every change to the task counters must be followed by a call here.
    /// </summary>
    void InitCaption()
    {
        stringBuilder.Clear();
        // tier indexes the TaskData tier tables for tasks 21, 23, 24 and 27, so targetnext must
        // stay below each table's length.
        int tier = PureSingleton<DataManager>.instance.DicTask[_xTask.taskid].targetnext;
        if (_xTask.taskid == 5)
        {
            // Tasks 5 to 12 have their targets written in the code. For example, task 6 with
            // amount 7 reads "Describe(7/20)".
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/5)");
        }
        else if (_xTask.taskid == 6)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/20)");
        }
        else if (_xTask.taskid == 7)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/50)");
        }
        else if (_xTask.taskid == 8)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/100)");
        }
        else if (_xTask.taskid == 9)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/200)");
        }
        else if (_xTask.taskid == 11)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/2)");
        }
        else if (_xTask.taskid == 12)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/5)");
        }
        else if (_xTask.taskid == 28)//参加XX比赛
        {
            int progress = 0;
            // Displayed progress is capped at 30.
            if(_xTask.finishtimes >= 30)
            {
                progress = 30;
            }
            else
            {
                progress = _xTask.finishtimes;
            }
            int shownTier = 0;
            // Once targetnext has run past the table's last index, the last tier is shown. For
            // example, with 4 entries and targetnext 4, shownTier is 3.
            if (_xTask.targetnext >= TaskData.bisaiTimes.Count)
            {
                shownTier = _xTask.targetnext - 1;
            }
            else
            {
                shownTier = _xTask.targetnext;
            }
            stringBuilder.Append("参与").Append(TaskData.bisaiTimes[shownTier]).Append("比赛")
                .Append("(").Append(progress).Append("/").Append(TaskData.bisaiTimes[shownTier]).Append(")");
        }
        else if (_xTask.taskid == 29)
        {
            int progress = 0;
            // Past 300 points the caption shows the current tier's target as progress, the last
            // tier once every tier is passed.
            if (_xTask.finishtimes >= 300)
            {
                progress = TaskData.jifenNum[Math.Min(_xTask.targetnext, TaskData.jifenNum.Count - 1)];
            }
            else
            {
                progress = _xTask.finishtimes;
            }
            int shownTier = 0;
            // Same clamp as task 28, applied to the points table.
            if (_xTask.targetnext >= TaskData.jifenNum.Count)
            {
                shownTier = _xTask.targetnext - 1;
            }
            else
            {
                shownTier = _xTask.targetnext;
            }
            stringBuilder.Append("获得").Append(TaskData.jifenNum[shownTier]).Append("积分")
                .Append("(").Append(progress).Append("/").Append(TaskData.jifenNum[shownTier]).Append(")");
        }
        else if (_xTask.taskid >= 41)
        {
            stringBuilder.Append(_dBTask.Describe).Append("(").Append(_xTask.amount).Append("/");
            stringBuilder.Append(_dBTask.Amount).Append(")");
        }
        else if (_xTask.taskid == 21)
        {
            stringBuilder.Append("等级达到").Append(TaskData.Grade[tier]).Append("级");
        }
        else if (_xTask.taskid == 23)//获取到xx级小狗
        {
            stringBuilder.Append("获取").Append(TaskData.DogGrade[tier]).Append("级小狗");
        }
        else if (_xTask.taskid == 24)//获取xx只xx狗狗
        {
            stringBuilder.Append("获取").Append(TaskData.nobilityDog[tier]).Append("只贵族狗狗");
            // The text set here is replaced when the buffer is written below.
            txt_Caption.text = string.Format("获取{0}只贵族狗狗", TaskData.nobilityDog[tier]);
        }
        else if (_xTask.taskid == 27)
        {
            stringBuilder.Append("解锁").Append(TaskData.DogUp[tier]).Append("级狗狗");
        }
        else
        {
            stringBuilder.Append(_dBTask.Describe);
        }
        txt_Caption.text = stringBuilder.ToString();
        // For tasks 21 and up, the counter shows pending claims only when there are 2 or more. For
        // example, awardtimes 3 shows "(x3)". Below 21, txt_num is left unchanged.
        int taskawardnum = _xTask.awardtimes;
        if (_dBTask.TaskID >= 21)
        {
            if (taskawardnum >= 2)
            {
                txt_num.text = string.Format("(x{0})", taskawardnum);
            }
            else
            {
                txt_num.text = "";
            }
        }
        InitAward();
    }

    /**
     * 任务领取奖励
     */
    public void RewardClick()
    {
        // Everyday tasks are marked finished and their row is handed to TaskManager to move.
        if (_dBTask.Type == "everyday")
        {
            PureSingleton<DataManager>.instance.FinishTask(_dBTask.TaskID);
            MonoSingletion<TaskManager>.Instance.TaskItemMove(this.gameObject);
        }
        else if (_dBTask.Type == "mainTask")
        {
            // A main task whose isfinish is 0 moves up one tier on a claim. Every main-task claim
            // uses up one pending award.
            if (_xTask.isfinish == 0)
            {
                PureSingleton<DataManager>.instance.DicTask[_dBTask.TaskID].targetnext += 1;
            }
            PureSingleton<DataManager>.instance.DicTask[_dBTask.TaskID].awardtimes -= 1;
        }
        else if (_dBTask.Type == "bisai")
        {
            // Race tasks map to boxes by TaskID - 41, so task 41 opens box 0 under bisaiConent.
            BoxOpenEffect(_dBTask.TaskID - 41);
        }
        // GetReward reads targetnext after the increment above, so for tasks 28 and 29 the tier
        // branch matches the tier just reached.
        GetReward();
        // With isMove true, Check may also ask TaskManager to move this row.
        Check(true);
        //任务完成状态改变
        if (PureSingleton<DataManager>.instance.FinishMainTask(PureSingleton<DataManager>.instance.DicTask[_dBTask.TaskID]) == 2)
        {
            PureSingleton<DataManager>.instance.DicTask[_dBTask.TaskID].targetnext -= 1;
        }
        InitCaption();
    }

    /// <summary>
    /// pos is the box's child index under the task window's bisaiConent. The box field carries it
    /// to OpenBiSaiAwake.
    /// </summary>
    public void BoxOpenEffect(int pos)
    {
        box = WindowManager.GetInstance().Get<UITask>().bisaiConent.GetChild(pos);
        // The box's first child stays hidden while the opening effect plays; OpenBiSaiAwake shows
        // it again.
        box.GetChild(0).gameObject.SetActive(false);
        GameObject effect = PureSingleton<EffectAction>.instance.CreatEffectOnce("lihekaiqi", 0.8f, true, 1f);
        effect.transform.SetParent(box.transform);
        effect.transform.localScale = Vector3.one * 31.5f;
        effect.transform.localPosition = Vector3.zero;
        PureSingleton<DataManager>.instance.FinishTask(_dBTask.TaskID);
        // The task is marked finished at once; the box is restored and the row moved only when the
        // timer fires after the 500 delay.
        PureSingleton<TimerManager>.instance.doOnce(500, OpenBiSaiAwake);
    }

    private void OpenBiSaiAwake()
    {
        box.GetChild(0).gameObject.SetActive(true);
        // Moves the row, then refreshes the points display on the task window.
        MonoSingletion<TaskManager>.Instance.BiSaiTaskItemMove(this.gameObject);
        WindowManager.GetInstance().Get<UITask>().ShowJifen();
    }

    private void GetReward()
    {
        // awardID is the popup's currency kind (3 diamonds, 1 gold); awardNum is the amount shown.
        int awardID = 0;
        double awardNum = 0d;
        // Diamonds are added unscaled; awardID 3 tells the popup to show diamonds.
        if (_dBTask.AwardTypeID == "diamond")
        {
            PureSingleton<DataManager>.instance.CurRole.diamondnum += _dBTask.Award;
            awardID = 3;
            awardNum = _dBTask.Award;
        }
        else if (_dBTask.AwardTypeID == "gold")
        {
            // Gold is scaled by earnings. For example, Award 5 with earnings 200 adds 1000 gold,
            // and the popup shows 1000.
            PureSingleton<DataManager>.instance.CurRole.goldnum += _dBTask.Award * PureSingleton<DataManager>.instance.CurRole.earnings;
            awardID = 1;
            awardNum = _dBTask.Award * PureSingleton<DataManager>.instance.CurRole.earnings;
        }
        else if (_dBTask.AwardTypeID == "pro")
        {
            // The random reward kinds hand off to RandomDebris and return at once, so no red-dot
            // refresh or popup runs for them.
            PureSingleton<RandomDebris>.instance.RandomPro();
            return;
        }
        else if (_dBTask.AwardTypeID == "Allpro")
        {
            PureSingleton<RandomDebris>.instance.RandomAllPro();
            return;
        }
        else if (_dBTask.AwardTypeID == "jianzhu")
        {
            PureSingleton<RandomDebris>.instance.RandomJianzhuTask();
            return;
        }
        else if (_dBTask.AwardTypeID == "wanjuAddyao")
        {
            PureSingleton<RandomDebris>.instance.RandomBisaiPro();
            return;
        }
        else if (_dBTask.AwardTypeID == "zhuangshi")
        {
            if (_dBTask.TaskID == 44)
            {
                PureSingleton<RandomDebris>.instance.RandomZhuangShiDebris(10);
            }
            else if (_dBTask.TaskID == 45)
            {
                PureSingleton<RandomDebris>.instance.RandomGuiZuTask();
            }
            else if (_dBTask.TaskID == 28)
            {
                // The tier was already advanced by RewardClick, so tier 1 is the first claim. Tier
                // 4 is the last tier handled for task 28, and that claim also marks the task
                // finished.
                int tier = PureSingleton<DataManager>.instance.DicTask[28].targetnext;
                if (tier == 1)
                {
                    PureSingleton<RandomDebris>.instance.RandomBisai1(1);
                    return;
                }
                if (tier == 2)
                {
                    PureSingleton<DataManager>.instance.CurRole.isludeng = true;
                    PureSingleton<RandomDebris>.instance.RandomBisai1(5);
                    return;
                }
                if (tier == 3)
                {
                    PureSingleton<RandomDebris>.instance.RandomBisai1(10);
                    return;
                }
                if (tier == 4)
                {
                    PureSingleton<RandomDebris>.instance.RandomBisai1(30);
                    PureSingleton<DataManager>.instance.FinishTask(_dBTask.TaskID);
                }
            }
            else if (_dBTask.TaskID == 29)
            {
                // Same scheme for task 29: five tiers, with tier 5 the last, which also finishes
                // the task.
                int tier = PureSingleton<DataManager>.instance.DicTask[29].targetnext;
                if (tier == 1)
                {
                    PureSingleton<RandomDebris>.instance.RandomZhuangShiDebris(10);
                    return;
                }
                if (tier == 2)
                {
                    PureSingleton<RandomDebris>.instance.RandomZhuangShiDebris(20);
                    return;
                }
                if (tier == 3)
                {
                    PureSingleton<RandomDebris>.instance.RandomGuiZuTask();
                    return;
                }
                if (tier == 4)
                {
                    PureSingleton<RandomDebris>.instance.RandomZhuangShiDebris(40);
                    return;
                }
                if (tier == 5)
                {
                    PureSingleton<RandomDebris>.instance.RandomZhuangShiDebris(50);
                    PureSingleton<DataManager>.instance.FinishTask(_dBTask.TaskID);
                }
            }
            // Every zhuangshi claim returns here, skipping the red dot and popup.
            return;
        }
        //判断左边的红点是否显示
        MonoSingletion<GameControl>.Instance.Red();
        //领取奖励弹窗
        MonoSingletion<GlobalManager>.Instance.OpenAward(awardNum, awardID, null, false);
    }

    /**
     * 检查任务是否完成
     */
    public void Check(bool isMove = false)
    {
        if (_xTask.type == "everyday")
        {
            if (_xTask.isfinish == 0)
            {
                Finish(false);
                return;
            }
            else if (_xTask.isfinish == 1)
            {
                Finish(true);
                return;
            }
            // The buttons are not hidden here; Accomplish only turns the marker on.
            Accomplish(true);
        }
        else if (_xTask.type == "mainTask")
        {
            if (_xTask.isfinish == 2)
            {
                Accomplish(true);
                if (isMove)
                {
                    MonoSingletion<TaskManager>.Instance.MainTaskItemMove(this.gameObject);
                }
            }
            else
            {
                // Any pending claim shows the get button and returns before the row-move request.
                if (_xTask.awardtimes >= 1)
                {
                    Finish(true);
                    return;
                }
                Finish(false);
                if (isMove)
                {
                    MonoSingletion<TaskManager>.Instance.MainTaskItemMove(this.gameObject);
                }
            }
        }
        else if (_xTask.type == "bisai")
        {
            if (_xTask.isfinish == 0)
            {
                Finish(false);
                return;
            }
            if (_xTask.isfinish == 1)
            {
                Finish(true);
                return;
            }
            Accomplish(true);
        }
    }

    /**
     * 领取完成状态
     */
    public void Accomplish(bool Trun)
    {
        if (Trun)
        {
            alreadyFinish.gameObject.SetActive(true);
        }

    }

    /**
     * 完成按钮状态
     */
    public void Finish(bool isFinish)
    {
        if (isFinish)
        {
            Btn_GoFinish.gameObject.SetActive(false);
            Btn_Get.gameObject.SetActive(true);
        }
        else
        {
            Btn_GoFinish.gameObject.SetActive(true);
            Btn_Get.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the task window first, then routes by TaskID. Ids not listed do nothing beyond the
    /// close.
    /// </summary>
    private void GoFinishTask()
    {
        CloseTask();
        //跳转
        if (_dBTask.TaskID == 3 || _dBTask.TaskID == 10)
        {
            // The home scene needs step above 10 and doggrade above 5. jzid, 4 here and 2 for task
            // 11, is stored in DataManager before the scene loads.
            if (PureSingleton<DataManager>.instance.CurRole.step > 10 && PureSingleton<DataManager>.instance.CurRole.doggrade > 5)
            {
                if (!isdianji)
                {
                    PureSingleton<DataManager>.instance.jzid = 4;
                    StartCoroutine(LoadScence());
                }
            }
            else { MonoSingletion<GlobalManager>.Instance.OpenHint("家园未开启！", 0, null); }

        }
        else if (_dBTask.TaskID == 11)
        {
            if (PureSingleton<DataManager>.instance.CurRole.step > 10 && PureSingleton<DataManager>.instance.CurRole.doggrade > 5)
            {
                if (!isdianji)
                {
                    PureSingleton<DataManager>.instance.jzid = 2;
                    StartCoroutine(LoadScence());
                }
            }
            else { MonoSingletion<GlobalManager>.Instance.OpenHint("家园未开启！", 0, null); }

        }
        else if (_dBTask.TaskID == 4 || _dBTask.TaskID == 5 || _dBTask.TaskID == 24 || _dBTask.TaskID == 26)
        {
            MonoSingletion<UIButten>.Instance.ShowShop();
        }
        else if (_dBTask.TaskID == 22)
        {
            MonoSingletion<UIButten>.Instance.ShowUpgradeBox();
        }
        else if (_dBTask.TaskID == 12 || _dBTask.TaskID == 28 || _dBTask.TaskID == 29 || _dBTask.TaskID == 41 || _dBTask.TaskID == 42 || _dBTask.TaskID == 43 || _dBTask.TaskID == 44 || _dBTask.TaskID == 45)
        {
            // The race screen needs step 15 or more.
            if (PureSingleton<DataManager>.instance.CurRole.step >= 15)
            {
                MonoSingletion<UIButten>.Instance.OpenRace();
            }
            else { MonoSingletion<GlobalManager>.Instance.OpenHint("赛场未开启！", 0, null); }

        }
    }

    /// <summary>
    /// Sets the guard flag first, then clears timers and pooled objects before loading the PlayDog
    /// scene asynchronously.
    /// </summary>
    IEnumerator LoadScence()
    {
        isdianji = true;
        PureSingleton<DataManager>.instance.intCanves = 4;
        PureSingleton<TimerManager>.instance.clearAllTimer();
        PoolManager.Instance.ClearPool();
        MonoSingletion<UIButten>.Instance.OuterBtnMove();
        SceneManager.LoadSceneAsync("PlayDog");
        yield return aync;
    }

    /// <summary>
    /// Closes the task window that contains this row.
    /// </summary>
    void CloseTask()
    {
        WindowManager.GetInstance().Get<UITask>().CloseWin();
    }
}
