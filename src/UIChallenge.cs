/*
 * Runs the race challenge window: four rivals kept in DataManager.DicRace keys 1 to 4, three
 * skills saved in xTime, and a race started through UIRace for 20 mood. ShowChallenge gives each
 * rival slot a RaceItem and keeps the GameObject it returns in cha1 to cha4, which ShowModel
 * toggles and the refresh and close paths destroy. On its first call SkillMove slides the skill
 * panel in and draws the skills, and ShowRecommend then marks one of them for the current xRace. A
 * one-second loop started in Init shows the rival refresh cooldown until CloseWin clears it.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RaceGame;

public class UIChallenge : BaseWnd
{
    /// <summary>
    /// Offset added to Btn_OpenWin's position when Begin places the heart effect.
    /// </summary>
    private Vector3 offect = new Vector3(0, 0, -1);
    private Transform Btn_Begin;
    private Transform skillContent;
    private Transform skill;
    private Transform note;
    private Text time;
    private Button Btn_shuaxinDog;
    private Text txt_dia;
    private Transform Red;
    private Transform Btn_OpenWin;
    private Transform delayMask;
    private Text txt_aixin;
    private Slider MoodSlider;

    /// <summary>
    /// Skills handed to UIRace.Begin. Begin sets this from its argument, so through AllUse it is
    /// the same list object as Showskills.
    /// </summary>
    public List<DBSkill> skills = new List<DBSkill>();
    /// <summary>
    /// The three skills on screen, cleared and refilled in place by ShowSkill.
    /// </summary>
    private List<DBSkill> Showskills = new List<DBSkill>();

    /// <summary>
    /// Starts as UIRace.Instance._Mycfgid. In the step-17 setup it is the middle rival's cfgid,
    /// with one rival one below it and one rival one above it.
    /// </summary>
    public int cfgid;
    /// <summary>
    /// 挑战对手信息
    /// </summary>
    public XRace xRace;

    private Transform Content;
    /// <summary>
    /// These hold the GameObjects returned by RaceItem.Init for slots 1 to 4. ShowModel, ShuaxinDog
    /// and CloseWin all act on them.
    /// </summary>
    private GameObject cha1;
    private GameObject cha2;
    private GameObject cha3;
    private GameObject cha4;
    public GameObject xuanzhongxiaoguo;
    private int index;

    public void Init()
    {

        cfgid = UIRace.Instance._Mycfgid;
        skill = transform.Find("skill");
        note = transform.Find("note");
        skillContent = transform.Find("skill/Scroll View/Viewport/Content");
        Btn_Begin = transform.Find("Btn_Begin");
        // Stays hidden until SkillMove first runs.
        Btn_Begin.gameObject.SetActive(false);
        ShowChallenge();
        transform.Find("Btn_Begin").GetComponent<Button>().onClick.AddListener(AllUse);
        transform.Find("Btn_Close").GetComponent<Button>().onClick.AddListener(CloseWin);
        transform.Find("Btn_hint").GetComponent<Button>().onClick.AddListener(OpenHint);
        transform.Find("txt_jifen").GetComponent<Text>().text = DataManager.instance.CurRole.jifen.ToString();
        Btn_shuaxinDog = transform.Find("Btn_shuaxinDog").GetComponent<Button>();
        Btn_shuaxinDog.onClick.AddListener(ShuaxinDog);

        Btn_OpenWin = transform.Find("xinqingzhi/Btn_OpenWin");
        transform.Find("CharmValueUI/Num").GetComponent<Text>().text = DataManager.instance.CurRole.charmvalue.ToString();
        txt_aixin = transform.Find("xinqingzhi/txt_aixin").GetComponent<Text>();
        txt_aixin.text = DataManager.instance.CurRole.moodvalue.ToString();
        MoodSlider = transform.Find("xinqingzhi/MoodSlider").GetComponent<Slider>();
        MoodSlider.value = DataManager.instance.CurRole.moodvalue;
        txt_dia = transform.Find("diaUI/txt_dia").GetComponent<Text>();
        delayMask = transform.Find("delayMask");
        delayMask.gameObject.SetActive(false);

        time = transform.Find("txt_time").GetComponent<Text>();
        // ShowTime reads time and Btn_shuaxinDog, and both are found before this loop is
        // registered. CloseWin clears the loop.
        TimerManager.instance.doLoop(1000, ShowTime);

        // The rival refresh button shows only when no cooldown is left, that is, when
        // shuaxindogtime is at or below 0.
        if (DataManager.instance.xTime.shuaxindogtime > 0)
        {
            Btn_shuaxinDog.gameObject.SetActive(false);
        }
        else
        {
            Btn_shuaxinDog.gameObject.SetActive(true);
        }
        ShowDia();

        Red = transform.Find("Btn_ranking").GetChild(1);
        transform.Find("Btn_ranking").GetComponent<Button>().onClick.AddListener(OpenRank);

        // Below 20 mood, the least that Begin needs, the xinqingzhidi2 effect is added under the
        // mood bar. CloseWin destroys it.
        if (DataManager.instance.CurRole.moodvalue < 20)
        {
            Transform parent = transform.Find("xinqingzhi");
            EffectAction.instance.CreatEffect("xinqingzhidi2", parent, 1);
        }
    }
    void ShowAiXin()
    {
        txt_aixin.text = DataManager.instance.CurRole.moodvalue.ToString();
        MoodSlider.value = DataManager.instance.CurRole.moodvalue;
    }
    /// <summary>
    /// 显示排行红点
    /// </summary>
    public void ShowRankingRed()
    {
        // The red dot shows if any one of the three ranking flags is set.
        if (DataManager.instance.iszuanshi ||
            DataManager.instance.ismeili ||
            DataManager.instance.isjifen)
        {
            Red.gameObject.SetActive(true);
        }
        else
        {
            Red.gameObject.SetActive(false);
        }
    }
    void OpenRank()
    {
        UIRace.GetInstance().OpenRank();
        // The rival models are hidden before another window opens over this one.
        // UIExplain.CloseWin and UIHint.CloseWin show them again.
        ShowModel(false);
    }
    void ShowDia()
    {
        txt_dia.text = Transition.instance.ChangeChinese(DataManager.instance.CurRole.diamondnum);
    }
    void OpenHint()
    {
        ShowModel(false);
        UIRace.GetInstance().OpenUIExplain();
    }

    public void ShowModel(bool isshow)
    {
        cha1.SetActive(isshow);
        cha2.SetActive(isshow);
        cha3.SetActive(isshow);
        cha4.SetActive(isshow);
    }

    void ShuaxinDog()
    {
        // A refresh costs 20 diamonds. With fewer, the models are hidden and a hint opens, and the
        // rivals stay as they were.
        if (DataManager.instance.CurRole.diamondnum < 20)
        {
            ShowModel(false);
            GlobalManager.GetInstance().OpenHint("钻石不足，快去商城获取吧!", 0);
            return;
        }
        DataManager.instance.CurRole.diamondnum -= 20;
        ShowDia();

        int charmvalue = DataManager.instance.CurRole.charmvalue;
        // Rival cfgids centre on doggrade + 1000 and charm centres on the player's own. With
        // doggrade 3 and charm 2000, keys 1 to 4 get cfgids 1002, 1003, 1004 and 1101, and charm
        // 1395, 2000, 2605 and 3610.
        int gradeCfgid = DataManager.instance.CurRole.doggrade + 1000;
        XRace race1 = DataManager.instance.DicRace[1];
            race1.cfgid = gradeCfgid - 1;
            race1.xingxiang = 0;
            race1.charmvalue = charmvalue - 605;
            // Each entry is read, changed and then stored back under the same key.
            DataManager.instance.DicRace[1] = race1;

        XRace race2 = DataManager.instance.DicRace[2];
            race2.cfgid = gradeCfgid;
            race2.xingxiang = 0;
            race2.charmvalue = charmvalue;
            DataManager.instance.DicRace[2] = race2;
        XRace race3 = DataManager.instance.DicRace[3];
            race3.cfgid = gradeCfgid + 1;
            race3.xingxiang = 0;
            race3.charmvalue = charmvalue + 605;
            DataManager.instance.DicRace[3] = race3;

        XRace race4 = DataManager.instance.DicRace[4];
            race4.cfgid = 1101;
            race4.xingxiang = 0;
            race4.charmvalue = charmvalue + 1610;
            DataManager.instance.DicRace[4] = race4;

        // Starts a three-hour cooldown of 10800 seconds, which keeps the refresh button hidden
        // until ShowTime sees the value reach 0.
        DataManager.instance.xTime.shuaxindogtime = 3600 * 3;
        Btn_shuaxinDog.gameObject.SetActive(false);
        time.gameObject.SetActive(true);
        // The old models are destroyed before ShowChallenge builds new ones on the same slots.
        GameObject.Destroy(cha1);
        GameObject.Destroy(cha2);
        GameObject.Destroy(cha3);
        GameObject.Destroy(cha4);
        ShowChallenge();
        // Called here so the label shows the new cooldown at once, instead of waiting for the next
        // loop tick.
        ShowTime();
    }
    void ShowTime()
    {
        time.text = DownTime(DataManager.instance.xTime.shuaxindogtime);
        // Once the cooldown is 0 or less, it is pinned at -1 and the button returns in place of
        // the label.
        if (DataManager.instance.xTime.shuaxindogtime <= 0)
        {
            DataManager.instance.xTime.shuaxindogtime = -1;
            Btn_shuaxinDog.gameObject.SetActive(true);
            time.gameObject.SetActive(false);
        }
    }
    private string DownTime(int Countdown)
    {
        // Shows one second less than the stored value. For example, 10800 becomes 10799, which
        // gives hour 2, minute 59, seconds 59 and the text "02:59:59".
        Countdown--;
        int hour = Countdown / 3600;
        int minute = (Countdown - hour * 3600) / 60;
        int seconds = Countdown - ((60 * hour + minute) * 60);
        return string.Format("{0}:{1}:{2}", hour.ToString("D2"), minute.ToString("D2"), seconds.ToString("D2"));
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        // Clears the ShowTime loop so it stops calling into this window once it is closed.
        TimerManager.instance.clearTimer(ShowTime);
        EffectAction.instance.DestroyEffect("xuanzhongxiaoguo");
        EffectAction.instance.DestroyEffect("xinqingzhidi2");
        GameObject.Destroy(cha1);
        GameObject.Destroy(cha2);
        GameObject.Destroy(cha3);
        GameObject.Destroy(cha4);
        UIRace.Instance.BtnSetActive(false);
        WindowManager.GetInstance().Close<UIChallenge>();
    }

    /// <summary>
    /// 展示对手信息
    /// </summary>
    void ShowChallenge()
    {
        // One-off setup at step 17: it writes four new rivals into DicRace and moves step to 18,
        // so this block runs only once.
        if (DataManager.instance.CurRole.step == 17)
        {
            // Raising 1001 to 1002 keeps the first rival's cfgid, cfgid - 1, at 1001 or more.
            if (cfgid == 1001)
            {
                cfgid = 1002;
            }
            int charm = DataManager.instance.CurRole.charmvalue;
            XRace race1 = new XRace
            {
                roleid = DataManager.instance.CurRole.roleid,
                charmvalue = charm - 605,
                charmvalueorder = 0,
                cfgid = cfgid - 1,
                xingxiang = 0,
                pos = 1
            };
            // Unlike in ShuaxinDog, the middle rival here has 10 less charm than the player.
            XRace race2 = new XRace
            {
                roleid = DataManager.instance.CurRole.roleid,
                charmvalue = charm - 10,
                charmvalueorder = 0,
                cfgid = cfgid,
                xingxiang = 0,
                pos = 2
            };
            XRace race3 = new XRace
            {
                roleid = DataManager.instance.CurRole.roleid,
                charmvalue = charm + 605,
                charmvalueorder = 0,
                cfgid = cfgid + 1,
                xingxiang = 0,
                pos = 3
            };
            // In both setups the fourth rival gets cfgid 1101 and 1610 more charm than the player.
            XRace race4 = new XRace
            {
                roleid = DataManager.instance.CurRole.roleid,
                charmvalue = charm + 1610,
                charmvalueorder = 0,
                cfgid = 1101,
                xingxiang = 0,
                pos = 4
            };
            DataManager.instance.DicRace[1] = race1;
            DataManager.instance.DicRace[2] = race2;
            DataManager.instance.DicRace[3] = race3;
            DataManager.instance.DicRace[4] = race4;

            DataManager.instance.CurRole.step = 18;
        }
        Content = transform.Find("Content");

        for (int i = 1; i <= 4; i++)
        {
            // Slot i uses Content's child i - 1 and DicRace key i.
            GameObject cha = Content.GetChild(i - 1).gameObject;
            Transform note = cha.transform.Find("note");
            // A refresh builds the rivals again on the same slots, so a slot keeps its one RaceItem.
            RaceItem item = cha.GetComponent<RaceItem>();
            if (item == null)
            {
                item = cha.AddComponent<RaceItem>();
            }
            if (i == 1)
            {
                cha1 = item.Init(DataManager.instance.DicRace[i], note);
            }
            else if (i == 2)
            {
                cha2 = item.Init(DataManager.instance.DicRace[i], note);
            }
            else if (i == 3)
            {
                cha3 = item.Init(DataManager.instance.DicRace[i], note);
            }
            else if (i == 4)
            {
                cha4 = item.Init(DataManager.instance.DicRace[i], note);
            }
        }
        // Click is called on the first slot's RaceItem only after all four slots are built and
        // cha1 to cha4 are set.
        Content.GetChild(0).GetComponent<RaceItem>().Click();
    }

    void AllUse()
    {
        Begin(Showskills, Btn_Begin);
    }

    /// <summary>
    /// Costs 20 mood, flies a heart effect to the button, then starts the race one second later,
    /// when the flight ends. With less than 20 mood the window closes and the race lobby sends the
    /// player to the play screen, as its start button does.
    /// </summary>
    public void Begin(List<DBSkill> _cfgidSkill, Transform POS)
    {
        if (DataManager.instance.CurRole.moodvalue < 20)
        {
            CloseWin();
            UIRace.Instance.SelectObj();
            return;
        }
        // Stored in a field for DelayBegin, which runs later and reads it.
        skills = _cfgidSkill;
        DataManager.instance.CurRole.moodvalue -= 20;

        // Only Init turns delayMask off again. DelayBegin closes the window when the wait ends.
        delayMask.gameObject.SetActive(true);
        GameObject go = EffectAction.instance.CreatEffectOnce("aixinyidong", 1, true, 1);
        go.transform.position = Btn_OpenWin.position + offect;
        go.transform.DOMove(POS.position, 1);
        ShowAiXin();

        // The 1000 ms delay matches the one-second DOMove above, so the race starts as the heart
        // arrives.
        TimerManager.instance.doOnce<Transform>(1000, DelayBegin, POS);
    }
    void DelayBegin(Transform POS)
    {
        // The rival is handed to UIRace before UIRace.Begin is called with the stored skills, and
        // CloseWin then ends this window.
        UIRace.Instance._opponentxRace = xRace;
        UIRace.Instance.Begin(skills);
        CloseWin();
    }

    void ShowSkill()
    {
        XTime xTime = DataManager.instance.xTime;
        Showskills.Clear();
        // A nonzero skill1 means a draw is already saved in xTime, so the same three skills come
        // back. ShuXinSkill sets skill1 to 0 to force a new draw.
        if (xTime.skill1 != 0)
        {
            DBSkill s1 = ZTConfig.instance.GetDBSkill(xTime.skill1);
            DBSkill s2 = ZTConfig.instance.GetDBSkill(xTime.skill2);
            DBSkill s3 = ZTConfig.instance.GetDBSkill(xTime.skill3);
            Showskills.Add(s1);
            Showskills.Add(s2);
            Showskills.Add(s3);
        }
        else
        {
            List<int> skillcfgids = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // Random.Range with int bounds leaves out the upper bound, so ids run from 3 to 9.
                // A repeated id is dropped by stepping i back, which leaves three distinct ids.
                int id = UnityEngine.Random.Range(3, 9 + 1);
                if (skillcfgids.Contains(id))
                {
                    i--;
                }
                else
                {
                    skillcfgids.Add(id);
                }
            }
            // A fresh draw always includes skill 4. If it is missing, 4 overwrites a random slot,
            // and since 4 was absent no duplicate arises. For example, [7, 3, 9] with slot 1
            // becomes [7, 4, 9].
            if (!skillcfgids.Contains(4))
            {
                int slot = UnityEngine.Random.Range(0, 3);
                skillcfgids[slot] = 4;
            }

            // The first 3 is swapped for a random id from 1 to 3, so it may stay 3. For example,
            // [3, 5, 4] with newId 2 becomes [2, 5, 4].
            if (skillcfgids.Contains(3))
            {
                int newId = UnityEngine.Random.Range(1, 3 + 1);
                int slot = 0;
                for (int i = 0; i < skillcfgids.Count; i++)
                {
                    if (skillcfgids[i] == 3)
                    {
                        slot = i;
                        break;
                    }
                }
                skillcfgids[slot] = newId;
            }
            for (int i = 0; i < 3; i++)
            {
                Showskills.Add(ZTConfig.instance.GetDBSkill(skillcfgids[i]));
            }

            // Saving the ids makes the next ShowSkill return the same three skills.
            xTime.skill1 = skillcfgids[0];
            xTime.skill2 = skillcfgids[1];
            xTime.skill3 = skillcfgids[2];
        }
    }

    void ShowRecommend()
    {
        int recommended = 0;
        int s1 = Showskills[0].Grade;
        int s2 = Showskills[1].Grade;
        int s3 = Showskills[2].Grade;
        // maxGrade is the largest of the three Grade values.
        int maxGrade = (s1 > s2 ? s1 : s2) > s3 ? (s1 > s2 ? s1 : s2) : s3;
        // Against a rival with less charm than the player, the skill with CfgId 4 is marked. If no
        // skill has that CfgId, index 0 stays marked.
        if (xRace.charmvalue < DataManager.instance.CurRole.charmvalue)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Showskills[i].CfgId == 4)
                {
                    recommended = i;
                    break;
                }
            }
        }
        else
        {
            // Otherwise the highest Grade is marked, and later ifs override earlier ones, so a tie
            // goes to the last. For example, grades 2, 5, 5 mark index 2.
            if (s1 == maxGrade)
            {
                recommended = 0;
            }
            if (s2 == maxGrade)
            {
                recommended = 1;
            }
            if (s3 == maxGrade)
            {
                recommended = 2;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            // Only the recommended child gets true. The first three children of skillContent show
            // the three skills in order.
            if (recommended == i)
            {
                skillContent.GetChild(i).gameObject.GetComponent<SkillItemInfor>().Init(Showskills[i], true);
            }
            else
            {
                skillContent.GetChild(i).gameObject.GetComponent<SkillItemInfor>().Init(Showskills[i], false);
            }
        }
    }

    private bool isMove = false;
    private Transform BtnShuaXin;
    public void SkillMove()
    {
        // Only the first call slides the panel in, shows Btn_Begin and the refresh button, and
        // draws skills. Every call then reruns ShowRecommend for the current xRace.
        if (!isMove)
        {
            isMove = true;
            Btn_Begin.gameObject.SetActive(true);
            skill.transform.DOLocalMoveY(note.localPosition.y, 0.4f).SetEase(Ease.OutQuart);
            BtnShuaXin = skill.GetChild(1);
            BtnShuaXin.gameObject.SetActive(true);
            // The refresh listener is added after 400 ms, the length of the 0.4 s slide, so the
            // button does nothing before the panel arrives.
            TimerManager.instance.doOnce(400, ShowShuaXinSkill);

            ShowSkill();
        }
        ShowRecommend();
    }
    void ShowShuaXinSkill()
    {
        BtnShuaXin.GetComponent<Button>().onClick.AddListener(ShuXinSkill);
    }

    void ShuXinSkill()
    {
        // Costs 20 diamonds, like ShuaxinDog. Setting skill1 to 0 makes ShowSkill draw new skills
        // instead of reusing the saved ones.
        if (DataManager.instance.CurRole.diamondnum < 20)
        {
            ShowModel(false);
            GlobalManager.GetInstance().OpenHint("钻石不足，快去商城获取吧!", 0);
            return;
        }
        DataManager.instance.CurRole.diamondnum -= 20;
        DataManager.instance.xTime.skill1 = 0;
        ShowDia();
        ShowSkill();
        ShowRecommend();
    }
}
