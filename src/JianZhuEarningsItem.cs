/*
 * Runs one earnings slot. Each tick it reads a per-slot counter in DataManager.xTime and uses it
 * to fill the ring image. When the counter equals 30, the ring locks full and a gold payout is
 * fixed. Clicking the gold button while the ring is full adds that payout to CurRole.goldnum,
 * zeroes the counter, and plays a flying coin effect with a floating "+amount" label. A second
 * loop plays the gold animation while the ring is full. Init must run first, because it sets the
 * slot, reads the components and starts both loops.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JianZhuEarningsItem: MonoBehaviour
{
    /// <summary>
    /// The ring's fillAmount also serves as the claim flag: BtnEarnings and TanDong act only when
    /// it is exactly 1.
    /// </summary>
    Image huan;
    private int _pos;
    private float _Earnings;
    /// <summary>
    /// The payout is fixed when the counter reaches 30 and stays unchanged until the next time that
    /// happens.
    /// </summary>
    private double GoldEarnings;
    private Animation goldAni;
    /// <summary>
    /// Set when the payout is fixed and cleared on claim; while it is set, UpdateTime stops
    /// redrawing the ring.
    /// </summary>
    bool islingqu;

    private void Start()
    {
        huan=transform.Find("huan").GetComponent<Image>();
        goldAni=transform.Find("gold").GetComponent<Animation>();
    }
    /// <summary>
    /// pos picks which xTime counter GetTime reads; isFirst zeroes that counter so the slot starts
    /// empty.
    /// </summary>
    public void Init(int pos,float Earnings,bool isFirst)
    {
        _Earnings = Earnings;
        _pos = pos;
        // These are looked up again here because Init can run before Start, and both timers below
        // use the references.
        huan = transform.Find("huan").GetComponent<Image>();
        goldAni = transform.Find("gold").GetComponent<Animation>();
        // UpdateTime runs on a loop interval of 1000, and TanDong below runs on 3000.
        PureSingleton<TimerManager>.instance.doLoop(1000, UpdateTime);
        transform.Find("gold/yidongguadian/Btn_gold").GetComponent<Button>().onClick.AddListener(BtnEarnings);
        if (isFirst)
        {
            GetTime(true);
        }
        PureSingleton<TimerManager>.instance.doLoop(3000, TanDong);
    }

    /// <summary>
    /// Only changes the multiplier for the next payout; a payout already fixed at 30 keeps its old
    /// value.
    /// </summary>
    public void ChangeJianZhu(float Earnings)
    {
        _Earnings = Earnings;
    }
    //更新倒计时
    void UpdateTime()
    {
        int time = GetTime();
        if (islingqu)
        {
            return;
        }
        // Example: earnings 12.5 and _Earnings 2 give Floor(12.5 * 2 * 30) = 750.
        if (time == 30)
        {
            islingqu = true;
            huan.fillAmount = 1;
            GoldEarnings = Math.Floor(PureSingleton<DataManager>.instance.CurRole.earnings * _Earnings * 30);
        }
        else
        {
            // The ring grows by 0.033 per count, so 15 gives 0.495 and 29 gives 0.957; only the 30
            // branch sets exactly 1.
            huan.fillAmount = GetTime() * 0.033f;
        }
    }
    /// <summary>
    /// Returns the xTime counter for _pos 1 to 7 and, with isreset, zeroes it after reading; any
    /// other _pos returns 0 and resets nothing.
    /// </summary>
    int GetTime(bool isreset=false)
    {
        int time = 0;
        if (_pos == 1)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos1time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos1time = 0;
            }
        }
        else if (_pos == 2)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos2time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos2time = 0;
            }
        }
        else if (_pos == 3)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos3time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos3time = 0;
            }
        }
        else if (_pos == 4)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos4time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos4time = 0;
            }
        }
        else if (_pos == 5)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos5time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos5time = 0;
            }
        }
        else if (_pos == 6)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos6time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos6time = 0;
            }
        }
        else if (_pos == 7)
        {
            time = PureSingleton<DataManager>.instance.xTime.jzpos7time;
            if (isreset)
            {
                PureSingleton<DataManager>.instance.xTime.jzpos7time = 0;
            }
        }
        return time;
    }

    void GoldEffect()
    {
        Transform GoldPos = MonoSingletion<UIHome>.Instance.Gold;
        GameObject effect=PureSingleton<EffectAction>.instance.CreatEffectOnce("jinbiyidong", 0.6f, true);
        effect.transform.SetParent(MonoSingletion<GameControl>.Instance.UIScene2);
        effect.transform.position = transform.position;
        effect.transform.transform.localScale = Vector3.one;
        // The coin effect starts at this slot, and UIHome's Gold transform is passed to
        // BezierDrawLine as its target.
        effect.GetComponent<BezierDrawLine>().Init(1, null,GoldPos);
        GameObject homeGold = Instantiate(Resources.Load<GameObject>("UI/HomeGold"));
        homeGold.transform.SetParent(MonoSingletion<GameControl>.Instance.UIScene2);
        homeGold.transform.localScale = Vector3.one*0.8f;
        // GoldEarnings is not cleared on claim, so this label shows the amount that was just
        // added.
        homeGold.transform.Find("Image/txt_gold").GetComponent<Text>().text ="+"+PureSingleton<Transition>.instance.ChangeChinese(GoldEarnings);
        homeGold.transform.position = transform.position;
        Destroy(homeGold,1.0f);
    }

    private void BtnEarnings()
    {
        if (huan.fillAmount == 1)//点击领取
        {
            AudioController.Instance.SoundPlay("paoquanGold",1.0f);
            // Clearing islingqu lets UpdateTime redraw from the zeroed counter on the next tick.
            islingqu = false;
            GetTime(true);
            PureSingleton<DataManager>.instance.CurRole.goldnum += GoldEarnings;
            huan.fillAmount = 0.0f;
            GoldEffect();
            // The home gold animation is scheduled 600 after the coin effect is created.
            PureSingleton<TimerManager>.instance.doOnce(600, PlayGoldAni);
        }
    }
    void PlayGoldAni()
    {
        MonoSingletion<UIHome>.Instance.PlayGoldAni();
    }
    /// <summary>
    /// 摇个小动画
    /// </summary>
    void TanDong()
    {
        // huan is null-checked because OnEnable calls this method and runs before Start or Init
        // have looked it up.
        if (huan!=null && huan.fillAmount == 1)
        {
            goldAni.Play();
        }
    }
    private void OnEnable()
    {
        TanDong();
    }
}
