/*
 * Runs a shop window whose offers each grant a reward, count it against a per-day limit and may
 * start a cooldown. Init finds every child object by path or child index, wires the buttons and
 * draws the first state, then starts a repeating timer that calls UpdateShowTime to redraw
 * countdown text. Free offers run a click handler that sets DataManager.FinishedEvent and calls
 * the matching public OnAdFinished method, which checks the counter in xDayUpdate, grants,
 * increments, sets a cooldown in xTime through a ladder method and calls ShowMask. Diamond-priced
 * offers check the counter and the diamond balance, deduct and refresh the labels, with no
 * cooldown. The counters, cooldowns and balances all live in the DataManager singleton and are
 * shared with code outside this class.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : BaseWnd
{
    /// <summary>
    /// These public fields are overwritten by the lookups in Init, so any values assigned in the
    /// Inspector are replaced once Init runs.
    /// </summary>
    public Transform Shop_jianzushop, diamondUI, goldUI;
    public Text txt_nickname, diamondNum, GoldNum;
    public Button Btn_zuanshishop, Btn_shipinshop;
    /// <summary>
    /// Btn_jianzujiasu is the speed-up button for the Btn_jianzu cooldown. It is found by child
    /// index rather than by name, so its visibility is toggled by ShowMask, the claim handlers and
    /// the speed-up handler.
    /// </summary>
    private Button Btn_jianzu, Btn_jianzudia, Btn_jianzujiasu;
    public Button Btn_no, Btn_Diano;
    private Button Btn_guizugou, Btn_guizugoudia, Btn_guizugoujiasu, Btn_shiwu;
    private Button Btn_jinbiKanshop;
    private Button Btn_jinbidia;
    public Button Btn_close;
    /// <summary>
    /// Each mask covers one free offer while its xTime cooldown is positive; ShowMask and
    /// UpdateShowTime switch them on and off.
    /// </summary>
    private Transform zuanshiTimemask;
    private Transform shipinTimemask;
    private Transform jianzhutimemask;
    private Transform guizugoutimemask;
    private Transform jinbiTimemask;
    /// <summary>
    /// Countdown labels: three are written by DownTime as mm:ss, and the jianzhu and guizugou ones
    /// by DownTimeHour as (hh:mm:ss).
    /// </summary>
    private Text txt_zuanshitime;
    private Text txt_shipintime;
    private Text txt_jianzhutime;
    private Text txt_guizugoutime;
    private Text txt_jinbitime;
    public GameObject shipinshop;
    public GameObject Content;
    public Transform shopContent;
    /// <summary>
    /// Each label shows one xDayUpdate counter and is rewritten only by UpdateTimes (and once
    /// directly in GetJianzhuDiaOnclick).
    /// </summary>
    private Text txt_getdiatimes, txt_getshipintimes,
        txt_getjinazhukantimes, txt_getjianzhutimes,
        txt_getguizukantimes, txt_getguizutimes,
        txt_getshiwutimes, txt_getjinbikantimes, txt_getjinbitimes;
    public GameObject JinBishop;
    public Transform jinbi;
    /// <summary>
    /// DownTime and DownTimeHour share this builder and clear it on entry; each returns a new
    /// string from ToString, so an earlier result stays intact when the builder is reused.
    /// </summary>
    StringBuilder stringBuilder = new StringBuilder(64);
    public Transform Scrollbar;
    /// <summary>
    /// After Init, jianzhushop and jianzushop both refer to the same scene object.
    /// </summary>
    public GameObject jianzhushop;
    public GameObject jianzushop;
    public Transform shopcontent;
    public Animation ani_gold, ani_dia;
    private Transform diaNote;
    public Transform GoldNote;

    /// <summary>
    /// Must run before the first Update call and before any handler, since every label, button and
    /// mask used elsewhere is assigned here.
    /// </summary>
    public void Init()
    {
        diamondUI = transform.Find("diamondUI");
        goldUI = transform.Find("goldUI");
        txt_nickname = transform.Find("txt_nickname").GetComponent<Text>();
        diamondNum = transform.Find("diamondUI/diamondNum").GetComponent<Text>();
        GoldNum = transform.Find("goldUI/GoldNum").GetComponent<Text>();
        // The nickname is written once here and is not refreshed while the window stays open.
        txt_nickname.text = PureSingleton<DataManager>.instance.CurRole.nickname;
        Shop_jianzushop = transform.Find("shop/Viewport/Content/jianzushop");

        txt_zuanshitime = transform.Find("shop/Viewport/Content/zuanshishop/zuanshiTimemask/txt_time").GetComponent<Text>();
        txt_shipintime = transform.Find("shop/Viewport/Content/shipinshop/shipinTimemask/txt_time").GetComponent<Text>();
        txt_jianzhutime = transform.Find("shop/Viewport/Content/jianzushop/jianzhutimemask/txt_timemask").GetComponent<Text>();
        txt_guizugoutime = transform.Find("shop/Viewport/Content/guizugoushop/guizugoutimemask/txt_timemask").GetComponent<Text>();
        txt_jinbitime = transform.Find("shop/Viewport/Content/jinbiKanshop/jinbiTimemask/txt_time").GetComponent<Text>();

        txt_getdiatimes = transform.Find("shop/Viewport/Content/zuanshishop/txt_times").GetComponent<Text>();
        txt_getshipintimes = transform.Find("shop/Viewport/Content/shipinshop/txt_times").GetComponent<Text>();
        txt_getjinazhukantimes = transform.Find("shop/Viewport/Content/jianzushop/Btn_jianzu/txt_times").GetComponent<Text>();
        txt_getjianzhutimes = transform.Find("shop/Viewport/Content/jianzushop/Btn_jianzudia/txt_times").GetComponent<Text>();
        txt_getguizukantimes = transform.Find("shop/Viewport/Content/guizugoushop/Btn_guizugou/txt_times").GetComponent<Text>();
        txt_getguizutimes = transform.Find("shop/Viewport/Content/guizugoushop/Btn_guizugoudia/txt_times").GetComponent<Text>();
        txt_getshiwutimes = transform.Find("shop/Viewport/Content/shiwushop/Btn_shiwu/txt_times").GetComponent<Text>();
        txt_getjinbikantimes = transform.Find("shop/Viewport/Content/jinbiKanshop/txt_times").GetComponent<Text>();
        txt_getjinbitimes = transform.Find("shop/Viewport/Content/jinbishop/Btn_jinbidia/txt_times").GetComponent<Text>();

        Btn_zuanshishop = transform.Find("shop/Viewport/Content/zuanshishop/Btn_zuanshishop").GetComponent<Button>();
        Btn_shipinshop = transform.Find("shop/Viewport/Content/shipinshop/Btn_shipinshop").GetComponent<Button>();
        Btn_jianzu = Shop_jianzushop.Find("Btn_jianzu").GetComponent<Button>();
        // Children 2, 5 and 6 of the jianzushop node are taken by index, so reordering that node's
        // children in the scene changes which buttons these fields hold.
        Btn_jianzujiasu = Shop_jianzushop.GetChild(2).GetComponent<Button>();
        Btn_no = Shop_jianzushop.GetChild(5).GetComponent<Button>();
        Btn_Diano = Shop_jianzushop.GetChild(6).GetComponent<Button>();
        Btn_jianzudia = transform.Find("shop/Viewport/Content/jianzushop/Btn_jianzudia").GetComponent<Button>();
        Btn_guizugou = transform.Find("shop/Viewport/Content/guizugoushop/Btn_guizugou").GetComponent<Button>();
        Btn_guizugoudia = transform.Find("shop/Viewport/Content/guizugoushop/Btn_guizugoudia").GetComponent<Button>();
        Btn_guizugoujiasu = transform.Find("shop/Viewport/Content/guizugoushop").GetChild(2).GetComponent<Button>();
        Btn_shiwu = transform.Find("shop/Viewport/Content/shiwushop/Btn_shiwu").GetComponent<Button>();
        Btn_jinbiKanshop = transform.Find("shop/Viewport/Content/jinbiKanshop/Btn_jinbiKanshop").GetComponent<Button>();
        Btn_jinbidia = transform.Find("shop/Viewport/Content/jinbishop/Btn_jinbidia").GetComponent<Button>();
        Btn_close = transform.Find("Btn_close").GetComponent<Button>();

        zuanshiTimemask = transform.Find("shop/Viewport/Content/zuanshishop/zuanshiTimemask");
        shipinTimemask = transform.Find("shop/Viewport/Content/shipinshop/shipinTimemask");
        jianzhutimemask = transform.Find("shop/Viewport/Content/jianzushop/jianzhutimemask");
        guizugoutimemask = transform.Find("shop/Viewport/Content/guizugoushop/guizugoutimemask");
        jinbiTimemask = transform.Find("shop/Viewport/Content/jinbiKanshop/jinbiTimemask");

        Btn_close.onClick.AddListener(CloseWin);
        Btn_zuanshishop.onClick.AddListener(GetzuanshiOnclick);
        Btn_shipinshop.onClick.AddListener(GetshipinOnclick);
        Btn_jianzu.onClick.AddListener(GetjianzhuOnclick);
        Btn_jianzudia.onClick.AddListener(GetJianzhuDiaOnclick);
        Btn_guizugou.onClick.AddListener(GetguizuOnclick);
        Btn_guizugoudia.onClick.AddListener(GetguizuDiaOnclick);
        Btn_shiwu.onClick.AddListener(GetshiwuDiaOnclick);
        Btn_jinbiKanshop.onClick.AddListener(GetjinbiOnclick);
        Btn_jinbidia.onClick.AddListener(GetjinbiDiaOnclick);
        Btn_jianzujiasu.onClick.AddListener(ClickJiaSuHour);
        Btn_guizugoujiasu.onClick.AddListener(ClickGiaZuJiaSuHour);

        // Both buttons show the same error hint; ShowMask makes them visible while CurRole.step is
        // below 11.
        Btn_no.onClick.AddListener(JianZhuHint);
        Btn_Diano.onClick.AddListener(JianZhuHint);

        GoldNote = transform.Find("goldUI/goldnote");
        diaNote = transform.Find("diamondUI/dianote");
        shipinshop = transform.Find("shop/Viewport/Content/shipinshop").gameObject;
        JinBishop = transform.Find("shop/Viewport/Content/jinbiKanshop").gameObject;
        jinbi = transform.Find("shop/Viewport/Content/jinbiKanshop");

        Content = transform.Find("shop/Viewport/Content/shipinshop").gameObject;
        jianzhushop = transform.Find("shop/Viewport/Content/jianzushop").gameObject;
        jianzushop = transform.Find("shop/Viewport/Content/jianzushop").gameObject;
        shopcontent = transform.Find("shop/Viewport/Content");
        // ShowMask reads all the mask and button fields, so it has to come after every lookup
        // above.
        UpdateGold();
        ShowMask();

        Scrollbar = transform.Find("shop/Scrollbar Vertical");
        // UpdateShowTime is registered as a repeating callback; CloseWin removes it with
        // clearTimer using the same method, which keeps it from running against a closed window.
        PureSingleton<TimerManager>.instance.doLoop(100, UpdateShowTime);
        // DongXiao needs the Scrollbar transform found just above.
        DongXiao();
        // The two Animation components are assigned only here, so PlayGoldAni and PlayDiaAni rely
        // on Init having finished.
        ani_gold = goldUI.Find("gold").GetComponent<Animation>();
        ani_dia = diamondUI.Find("dia").GetComponent<Animation>();
        // Stays true while the shop is open; CloseWin sets it back to false.
        PureSingleton<DataManager>.instance.isCloseWin = true;
    }
    public void PlayGoldAni()
    {
        ani_gold.Play("suofangAni");
    }
    public void PlayDiaAni()
    {
        ani_dia.Play("suofangAni");
    }
    /// <summary>
    /// Animates the shop's vertical scrollbar. The start value is 0.9, and the tween then runs to a
    /// value chosen by the tutorial step.
    /// </summary>
    private void DongXiao()
    {
        Scrollbar bar = Scrollbar.GetComponent<Scrollbar>();
        bar.value = 0.9f;
        if (PureSingleton<DataManager>.instance.CurRole.step == 9)
        {
            // The getter lambda also assigns 0.9, so the tween starts from 0.9 even if something
            // moved the bar first. At step 9, the same step at which GetjinbiOnclick closes its
            // guide, the value runs to 0 over 1 second; at any other step it runs to 1 over 0.7
            // seconds.
            DOTween.To(() => bar.value = 0.9f, v => bar.value = v, 0f, 1f).SetEase(Ease.OutCubic);
        }
        else
        {
            DOTween.To(() => bar.value = 0.9f, v => bar.value = v, 1f, 0.7f).SetEase(Ease.OutCubic);
        }

    }
    /// <summary>
    /// Copies the nine daily counters into their labels. The two jianzushop labels read
    /// getjianzhutimes and getjianzhudiatimes respectively.
    /// </summary>
    private void UpdateTimes()
    {
        txt_getdiatimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes.ToString();
        txt_getshipintimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes.ToString();
        txt_getjinazhukantimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes.ToString();
        txt_getjianzhutimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getjianzhudiatimes.ToString();
        txt_getguizukantimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes.ToString();
        txt_getguizutimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getguizudiatimes.ToString();
        txt_getshiwutimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getshiwutimes.ToString();
        txt_getjinbikantimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes.ToString();
        txt_getjinbitimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getgolddiatimes.ToString();
    }
    /// <summary>
    /// Refreshes both balances every frame, so balance changes made anywhere, including by
    /// GetjinbiDiaOnclick which skips UpdateGold, show up on the next frame.
    /// </summary>
    public void Update()
    {
        UpdateGold();
    }
    private void UpdateGold()
    {
        diamondNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.diamondnum);
        GoldNum.text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.goldnum);
    }
    /// <summary>
    /// Which manager's WithinBtnMove runs depends on intCanves: 1 uses UIButten, 2 uses HomeManger,
    /// and any other value calls neither. The timer is cleared before the window closes.
    /// </summary>
    public override void CloseWin()
    {
        PureSingleton<DataManager>.instance.isCloseWin = false;
        if (PureSingleton<DataManager>.instance.intCanves == 1)
        {
            MonoSingletion<UIButten>.Instance.WithinBtnMove();
        }
        else if (PureSingleton<DataManager>.instance.intCanves == 2)
        {
            MonoSingletion<HomeManger>.Instance.WithinBtnMove();
        }
        AudioController.Instance.SoundPlay("CloseWin", 1);
        PureSingleton<TimerManager>.instance.clearTimer(UpdateShowTime);
        WindowManager.GetInstance().Close<UIShop>();
    }
    /// <summary>
    /// Sets FinishedEvent to 10 and then grants the reward at once by calling OnAdFinishedzuanshi
    /// directly.
    /// </summary>
    private void GetzuanshiOnclick()
    {
        PureSingleton<DataManager>.instance.FinishedEvent = 10;
        OnAdFinishedzuanshi();
    }
    public void OnAdFinishedzuanshi()
    {
        // The limit is 5 claims per day. The test is equality, and the counter only grows through
        // the increment below, one claim at a time.
        if (PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes == 5)
        {
            Hint();
            return;
        }
        // Random.Range with int bounds excludes the maximum, so the grant is 50 to 199 diamonds.
        double num = UnityEngine.Random.Range(50, 200);
        // The award popup is opened with the amount before the balance is increased; the label
        // catches up on the next Update.
        MonoSingletion<GlobalManager>.Instance.OpenAward(num, 3, diaNote, true);
        PureSingleton<DataManager>.instance.CurRole.diamondnum += num;
        PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes++;
        // Runs after the increment because the cooldown ladder is keyed on the new claim count.
        GetzuanshiTime();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    /// <summary>
    /// Sets the cooldown that follows the nth claim: 1→2, 2→5, 3→8, 4→10, and 0 after the fifth,
    /// when the daily limit already blocks further claims. DownTime shows the value as seconds, for
    /// example 10 as 00:09.
    /// </summary>
    private void GetzuanshiTime()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes == 1)
        {
            PureSingleton<DataManager>.instance.xTime.getdiatime = 2;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes == 2)
        {
            PureSingleton<DataManager>.instance.xTime.getdiatime = 5;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes == 3)
        {
            PureSingleton<DataManager>.instance.xTime.getdiatime = 8;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getdiatimes == 4)
        {
            PureSingleton<DataManager>.instance.xTime.getdiatime = 10;
            ShowMask();
            return;
        }
        PureSingleton<DataManager>.instance.xTime.getdiatime = 0;
        ShowMask();
    }
    /// <summary>
    /// At tutorial step 7 the reward is granted without setting FinishedEvent, and the guide
    /// overlay is closed afterwards.
    /// </summary>
    private void GetshipinOnclick()
    {
        int step = PureSingleton<DataManager>.instance.CurRole.step;
        if (step == 7)
        {
            OnAdFinishedshipin();
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseGuideShop();
            return;
        }
        PureSingleton<DataManager>.instance.FinishedEvent = 11;
        OnAdFinishedshipin();
    }
    public void OnAdFinishedshipin()
    {
        // Same limit rule as the diamond offer: at exactly 5 claims only the hint is shown.
        if (PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes == 5)
        {
            Hint();
            return;
        }

        PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes++;
        PureSingleton<RandomDebris>.instance.RandonShiPinDebris(true);
        GetshipuinTime();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    /// <summary>
    /// Same 2/5/8/10/0 cooldown ladder as GetzuanshiTime, applied to getshipintime.
    /// </summary>
    private void GetshipuinTime()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes == 1)
        {
            PureSingleton<DataManager>.instance.xTime.getshipintime = 2;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes == 2)
        {
            PureSingleton<DataManager>.instance.xTime.getshipintime = 5;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes == 3)
        {
            PureSingleton<DataManager>.instance.xTime.getshipintime = 8;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getshipintimes == 4)
        {
            PureSingleton<DataManager>.instance.xTime.getshipintime = 10;
            ShowMask();
            return;
        }
        PureSingleton<DataManager>.instance.xTime.getshipintime = 0;
        ShowMask();
    }
    private void GetjianzhuOnclick()
    {
        // At tutorial step 11 the speed-up button is shown before the grant and the building-shop
        // guide is closed; ShowMask inside the grant then recomputes that button's visibility from
        // the countdown.
        if (PureSingleton<DataManager>.instance.CurRole.step == 11)
        {
            Btn_jianzujiasu.gameObject.SetActive(true);
            OnAdFinishedjianzhu();
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseJianZhuShopGuide();
            return;
        }
        PureSingleton<DataManager>.instance.FinishedEvent = 12;
        OnAdFinishedjianzhu();
    }
    public void OnAdFinishedjianzhu()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes == 5)
        {
            Hint();
            return;
        }

        // The reward is granted before the counter is incremented, so GetjianhzhuTime below sees
        // the post-claim count.
        PureSingleton<RandomDebris>.instance.RandomJianZhuDebris();
        Btn_jianzujiasu.gameObject.SetActive(true);
        PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes++;
        GetjianhzhuTime();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    private void ClickJiaSuHour()
    {
        PureSingleton<DataManager>.instance.FinishedEvent = 17;
        OnAdFinishedJiaSuHour();
    }
    /// <summary>
    /// Cuts one hour off the jianzhu cooldown. Above 3600 it subtracts and returns, leaving the
    /// masks alone; at 3600 or less it hides the button and zeroes the cooldown. Starting at 7200,
    /// the first press leaves 3600 and the second clears it, after which UpdateShowTime's next tick
    /// hides the mask and shows Btn_jianzu again.
    /// </summary>
    public void OnAdFinishedJiaSuHour()
    {
        if (PureSingleton<DataManager>.instance.xTime.getjianzhutime > 3600)
        {
            PureSingleton<DataManager>.instance.xTime.getjianzhutime -= 3600;
            return;
        }
        Btn_jianzujiasu.gameObject.SetActive(false);
        PureSingleton<DataManager>.instance.xTime.getjianzhutime = 0;
    }
    /// <summary>
    /// Claims 1 to 4 each start a 7200-second cooldown, shown by DownTimeHour as (01:59:59) on the
    /// first tick. The fifth claim sets 0, which ShowMask then rewrites to -1 once the tutorial
    /// step is 11 or higher.
    /// </summary>
    private void GetjianhzhuTime()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes == 1)
        {
            PureSingleton<DataManager>.instance.xTime.getjianzhutime = 7200;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes == 2)
        {
            PureSingleton<DataManager>.instance.xTime.getjianzhutime = 7200;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes == 3)
        {
            PureSingleton<DataManager>.instance.xTime.getjianzhutime = 7200;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhutimes == 4)
        {
            PureSingleton<DataManager>.instance.xTime.getjianzhutime = 7200;
            ShowMask();
            return;
        }
        PureSingleton<DataManager>.instance.xTime.getjianzhutime = 0;
        ShowMask();
    }
    private void JianZhuHint()
    {
        MonoSingletion<GlobalManager>.Instance.ErrorHint("家园未开启！");
    }
    /// <summary>
    /// Diamond purchase of the same reward: at most 5 per day at 800 diamonds each, with no
    /// cooldown.
    /// </summary>
    private void GetJianzhuDiaOnclick()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getjianzhudiatimes == 5)
        {
            Hint();
            return;
        }
        // The test is strictly less than, so a balance of exactly 800 is accepted and ends at 0.
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum < 800)
        {
            HintDia();
            return;
        }
        PureSingleton<DataManager>.instance.xDayUpdate.getjianzhudiatimes++;
        // The label set here is written again with the same value by UpdateTimes a few lines
        // below.
        txt_getjianzhutimes.text = PureSingleton<DataManager>.instance.xDayUpdate.getjianzhudiatimes.ToString();
        PureSingleton<RandomDebris>.instance.RandomJianZhuDebris();
        PureSingleton<DataManager>.instance.CurRole.diamondnum -= 800;
        UpdateTimes();
        UpdateGold();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    private void GetguizuOnclick()
    {
        PureSingleton<DataManager>.instance.FinishedEvent = 13;
        OnAdFinishedguizu();
    }
    /// <summary>
    /// Mirrors OnAdFinishedjianzhu for the guizugou offer, with its own counter, speed-up button
    /// and cooldown.
    /// </summary>
    public void OnAdFinishedguizu()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes == 5)
        {
            Hint();
            return;
        }
        PureSingleton<RandomDebris>.instance.RandomGuizuDebris();
        Btn_guizugoujiasu.gameObject.SetActive(true);
        PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes++;
        GetguizuTime();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    private void ClickGiaZuJiaSuHour()
    {
        PureSingleton<DataManager>.instance.FinishedEvent = 18;
        OnAdFinishedJiaSu();
    }
    /// <summary>
    /// Same one-hour cut as OnAdFinishedJiaSuHour. Because GetguizuTime always sets 3600, which is
    /// not above 3600, one press clears the cooldown at once.
    /// </summary>
    public void OnAdFinishedJiaSu()
    {
        if (PureSingleton<DataManager>.instance.xTime.getguizutime > 3600)
        {
            PureSingleton<DataManager>.instance.xTime.getguizutime -= 3600;
            return;
        }
        Btn_guizugoujiasu.gameObject.SetActive(false);
        PureSingleton<DataManager>.instance.xTime.getguizutime = 0;
    }
    /// <summary>
    /// Claims 1 to 4 each start a 3600-second cooldown, shown as (00:59:59) on the first tick; the
    /// fifth sets 0, which ShowMask turns into -1.
    /// </summary>
    private void GetguizuTime()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes == 1)
        {
            PureSingleton<DataManager>.instance.xTime.getguizutime = 3600;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes == 2)
        {
            PureSingleton<DataManager>.instance.xTime.getguizutime = 3600;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes == 3)
        {
            PureSingleton<DataManager>.instance.xTime.getguizutime = 3600;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getguizutimes == 4)
        {
            PureSingleton<DataManager>.instance.xTime.getguizutime = 3600;
            ShowMask();
            return;
        }
        PureSingleton<DataManager>.instance.xTime.getguizutime = 0;
        ShowMask();
    }
    /// <summary>
    /// At most 5 purchases per day at 800 diamonds each, with no cooldown.
    /// </summary>
    private void GetguizuDiaOnclick()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getguizudiatimes == 5)
        {
            Hint();
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum < 800)
        {
            HintDia();
            return;
        }
        PureSingleton<DataManager>.instance.xDayUpdate.getguizudiatimes++;
        PureSingleton<RandomDebris>.instance.RandomGuizuDebris();
        PureSingleton<DataManager>.instance.CurRole.diamondnum -= 800;
        UpdateTimes();
        UpdateGold();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    /// <summary>
    /// At most 5 purchases per day at 200 diamonds each; the reward comes from
    /// RandomDebris.RandomShiWu.
    /// </summary>
    private void GetshiwuDiaOnclick()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getshiwutimes == 5)
        {
            Hint();
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum < 200)
        {
            HintDia();
            return;
        }
        PureSingleton<DataManager>.instance.xDayUpdate.getshiwutimes++;
        PureSingleton<RandomDebris>.instance.RandomShiWu();
        PureSingleton<DataManager>.instance.CurRole.diamondnum -= 200;
        UpdateTimes();
        UpdateGold();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    private void GetjinbiOnclick()
    {
        // At tutorial step 9 the reward is granted without setting FinishedEvent, and the
        // gold-shop guide is closed.
        if (PureSingleton<DataManager>.instance.CurRole.step == 9)
        {
            OnAdFinishedjinbi();
            WindowManager.GetInstance().Get<UINewPlayerMask>().CloseGuidejinBiShop();
            return;
        }
        PureSingleton<DataManager>.instance.FinishedEvent = 15;
        OnAdFinishedjinbi();
    }
    public void OnAdFinishedjinbi()
    {
        // This offer allows 10 claims per day, unlike the 5 of the others.
        if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 10)
        {
            Hint();
            return;
        }
        // Random.Range excludes the upper bound, so the multiplier is 5 to 19. For example, with
        // earnings 100 the grant is 500 to 1900 gold.
        double num = UnityEngine.Random.Range(5, 20) * PureSingleton<DataManager>.instance.CurRole.earnings;
        // The counter is incremented before GetjinbiTime, which keys the cooldown on the new
        // count.
        PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes++;
        MonoSingletion<GlobalManager>.Instance.OpenAward(num, 1, GoldNote, true);
        GetjinbiTime();
        PureSingleton<DataManager>.instance.CurRole.goldnum += num;
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }
    /// <summary>
    /// Cooldown after the nth claim: 1→2, 2→3, 3→5, 4→8, 5→10, 6→12, 7→15, 8→18, 9→20, and 0 after
    /// the tenth, when the limit blocks further claims.
    /// </summary>
    private void GetjinbiTime()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 1)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 2;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 2)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 3;
            ShowMask();
            return;
        }
        if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 3)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 5;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 4)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 8;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 5)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 10;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 6)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 12;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 7)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 15;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 8)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 18;
            ShowMask();
            return;
        }
        else if (PureSingleton<DataManager>.instance.xDayUpdate.getgoldtimes == 9)
        {
            PureSingleton<DataManager>.instance.xTime.getgoldtime = 20;
            ShowMask();
            return;
        }
        PureSingleton<DataManager>.instance.xTime.getgoldtime = 0;
        ShowMask();
    }
    /// <summary>
    /// At most 10 purchases per day at 200 diamonds each, with no cooldown.
    /// </summary>
    private void GetjinbiDiaOnclick()
    {
        if (PureSingleton<DataManager>.instance.xDayUpdate.getgolddiatimes == 10)
        {
            Hint();
            return;
        }
        if (PureSingleton<DataManager>.instance.CurRole.diamondnum < 200)
        {
            HintDia();
            return;
        }
        PureSingleton<DataManager>.instance.xDayUpdate.getgolddiatimes++;
        // The multiplier is 20 to 29 because the upper bound is excluded. With earnings 100 that
        // is 2000 to 2900 gold.
        double num = UnityEngine.Random.Range(20, 30) * PureSingleton<DataManager>.instance.CurRole.earnings;
        MonoSingletion<GlobalManager>.Instance.OpenAward(num, 1, GoldNote, true);
        PureSingleton<DataManager>.instance.CurRole.diamondnum -= 200;
        PureSingleton<DataManager>.instance.CurRole.goldnum += num;
        // UpdateGold is not called here; the per-frame Update redraws both balances.
        UpdateTimes();
        PureSingleton<DataManager>.instance.UpdateEveryTask(5);
    }

    /// <summary>
    /// Refreshes the counters and sets each offer's mask and buttons from its cooldown. A value
    /// above 0 means the cooldown is running.
    /// </summary>
    private void ShowMask()
    {
        UpdateTimes();
        if (PureSingleton<DataManager>.instance.xTime.getdiatime > 0)
        {
            zuanshiTimemask.gameObject.SetActive(true);
        }
        else
        {
            zuanshiTimemask.gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.xTime.getshipintime > 0)
        {
            shipinTimemask.gameObject.SetActive(true);
        }
        else
        {
            shipinTimemask.gameObject.SetActive(false);
        }
        // Below tutorial step 11 the jianzushop offer is locked: Btn_no and Btn_Diano are shown,
        // and the claim button, speed-up button and mask are hidden, whatever the cooldown value.
        if (PureSingleton<DataManager>.instance.CurRole.step < 11)
        {
            Btn_no.transform.gameObject.SetActive(true);
            Btn_Diano.transform.gameObject.SetActive(true);
            jianzhutimemask.gameObject.SetActive(false);
            Btn_jianzu.gameObject.SetActive(false);
            Btn_jianzujiasu.gameObject.SetActive(false);
        }
        else if (PureSingleton<DataManager>.instance.xTime.getjianzhutime > 0)
        {
            jianzhutimemask.gameObject.SetActive(true);
            Btn_jianzu.gameObject.SetActive(false);
            Btn_jianzujiasu.gameObject.SetActive(true);
        }
        else
        {
            jianzhutimemask.gameObject.SetActive(false);
            Btn_jianzu.gameObject.SetActive(true);
            Btn_jianzujiasu.gameObject.SetActive(false);
            // An idle cooldown is stored as -1. Every check in this class uses greater than zero,
            // so -1 behaves like 0 here.
            PureSingleton<DataManager>.instance.xTime.getjianzhutime = -1;
        }
        if (PureSingleton<DataManager>.instance.xTime.getguizutime > 0)
        {
            guizugoutimemask.gameObject.SetActive(true);
            Btn_guizugou.gameObject.SetActive(false);
            Btn_guizugoujiasu.gameObject.SetActive(true);
        }
        else
        {
            guizugoutimemask.gameObject.SetActive(false);
            Btn_guizugou.gameObject.SetActive(true);
            Btn_guizugoujiasu.gameObject.SetActive(false);
            // The same -1 idle marker is used for the guizugou cooldown, but without a
            // tutorial-step condition.
            PureSingleton<DataManager>.instance.xTime.getguizutime = -1;
        }
        if (PureSingleton<DataManager>.instance.xTime.getgoldtime > 0)
        {
            jinbiTimemask.gameObject.SetActive(true);
        }
        else
        {
            jinbiTimemask.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Runs on each timer tick. It writes text for every positive cooldown and otherwise hides that
    /// mask, also re-showing the claim button for the two hour-scale offers. It only reads the
    /// xTime values and never changes them.
    /// </summary>
    private void UpdateShowTime()
    {
        if (PureSingleton<DataManager>.instance.xTime.getdiatime > 0)
        {
            txt_zuanshitime.text = DownTime(PureSingleton<DataManager>.instance.xTime.getdiatime);
        }
        else
        {
            zuanshiTimemask.gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.xTime.getshipintime > 0)
        {
            txt_shipintime.text = DownTime(PureSingleton<DataManager>.instance.xTime.getshipintime);
        }
        else
        {
            shipinTimemask.gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.xTime.getjianzhutime > 0)
        {
            txt_jianzhutime.text = DownTimeHour(PureSingleton<DataManager>.instance.xTime.getjianzhutime);
        }
        else
        {
            jianzhutimemask.gameObject.SetActive(false);
            Btn_jianzu.gameObject.SetActive(true);
        }
        if (PureSingleton<DataManager>.instance.xTime.getguizutime > 0)
        {
            txt_guizugoutime.text = DownTimeHour(PureSingleton<DataManager>.instance.xTime.getguizutime);
        }
        else
        {
            guizugoutimemask.gameObject.SetActive(false);
            Btn_guizugou.gameObject.SetActive(true);
        }
        if (PureSingleton<DataManager>.instance.xTime.getgoldtime > 0)
        {
            txt_jinbitime.text = DownTime(PureSingleton<DataManager>.instance.xTime.getgoldtime);
        }
        else
        {
            jinbiTimemask.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Formats as mm:ss after first subtracting one. For example, 65 becomes 64, giving 01:04, and
    /// 1 gives 00:00. Minutes are padded to two digits but not capped, so 6000 gives 99:59.
    /// </summary>
    private string DownTime(int Countdown)
    {
        stringBuilder.Clear();
        Countdown--;
        int n = Countdown / 60;
        int s = Countdown - 60 * n;
        stringBuilder.Append(n.ToString("D2")).Append(":").Append(s.ToString("D2"));
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Formats as (hh:mm:ss) after subtracting one. For example, 7200 becomes 7199, which gives
    /// hour 1, minute (7199-3600)/60 = 59 and second 7199-(60+59)*60 = 59, so the text is
    /// (01:59:59).
    /// </summary>
    private string DownTimeHour(int Countdown)
    {
        stringBuilder.Clear();
        Countdown--;
        int hour = Countdown / 3600;
        int minute = (Countdown - hour * 3600) / 60;
        int sec = Countdown - (60 * hour + minute) * 60;
        stringBuilder.Append("(").Append(hour.ToString("D2")).Append(":").Append(minute.ToString("D2")).Append(":").Append(sec.ToString("D2")).Append(")");
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Shared by every daily-limit check; it shows a fixed message that today's uses are spent.
    /// </summary>
    private void Hint()
    {
        MonoSingletion<GlobalManager>.Instance.OpenHint("今日次数已用尽，明天再来吧！", 0, null);
    }
    /// <summary>
    /// Shared by the three diamond-priced handlers when the balance is below the price.
    /// </summary>
    private void HintDia()
    {
        MonoSingletion<GlobalManager>.Instance.OpenHint("钻石不足哦！", 0, null);

    }
}
