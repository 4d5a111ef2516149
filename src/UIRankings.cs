/*
 * Leaderboard window with three tabs (diamonds, charm, points), tracked by index as 1, 2 and 3.
 * Init stores the scene id, closes the notice and settings windows, clears the main-menu flag,
 * caches widgets and the shared ranking list, and wires the buttons. It then refreshes the tab red
 * dots and fills the diamond tab; scene id 3 switches straight to points. Each tab handler does
 * nothing if its tab is already active. Otherwise it moves the highlight, refills the top three
 * slots from its block of the list, clears that tab's DataManager flag, then refreshes red dots
 * outside and on the tabs. Closing restores the menu flag or, for other scenes, returns to the
 * challenge window.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRankings : BaseWnd
{
    private Transform player;
    private Transform MySelf;
    /// <summary>
    /// Read as nine entries in blocks of three: 0-2 for diamonds, 3-5 for charm and 6-8 for points.
    /// A shorter list throws when a tab indexes past its end.
    /// </summary>
    private List<XRole> xroles;
    private Button Btn_ZuanShi;
    private Button Btn_MeiLiZhi;
    private Button Btn_JIfen;
    /// <summary>
    /// Defaults to 1. CloseWin uses it to choose which screen to return to.
    /// </summary>
    private int _isSceneID;
    private MyAtlasManager sprites = MyAtlasManager.Instance();
    /// <summary>
    /// Starts at 1 to match the diamond tab that Init fills, so a first click on the diamond tab
    /// does nothing.
    /// </summary>
    private int index = 1;//当前排行标记
    /// <summary>
    /// Child 0 is shown for diamonds and child 1 for charm; the points tab shows neither.
    /// </summary>
    private Transform effectNote;
    public UIRankings Init(int isSceneID = 1)
    {
        _isSceneID = isSceneID;
        WindowManager.GetInstance().Close<UINotice>();
        WindowManager.GetInstance().Close<UISet>();
        MonoSingletion<UIButten>.GetInstance().isShowMuen = false;
        player = transform.Find("Content").transform;
        MySelf = transform.Find("MySelf").transform;
        xroles = PureSingleton<DataManager>.instance.DictRanking;
        Btn_ZuanShi = transform.Find("Btn/Btn_ZuanShi").GetComponent<Button>();
        Btn_MeiLiZhi = transform.Find("Btn/Btn_MeiLiZhi").GetComponent<Button>();
        Btn_JIfen = transform.Find("Btn/Btn_JIfen").GetComponent<Button>();

        Btn_ZuanShi.onClick.AddListener(ShowDia);
        Btn_MeiLiZhi.onClick.AddListener(ShowMeiLi);
        Btn_JIfen.onClick.AddListener(ShowJIfen);
        effectNote = transform.Find("effect");
        ShowRed();
        InitCountent();
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        // index is still 1 here, so ShowJIfen runs in full: it plays the click sound and clears
        // isjifen.
        if (isSceneID == 3)
        {
            ShowJIfen();
        }
        return this;
    }
    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin");
        // Only scene 1 hands control back to the main menu. Every other scene closes the Black
        // window and re-shows the UIChallenge model.
        if (_isSceneID == 1)
        {
            MonoSingletion<UIButten>.GetInstance().isShowMuen = true;
        }
        else
        {
            WindowManager.GetInstance().Close<Black>();
            WindowManager.GetInstance().Get<UIChallenge>().ShowModel(true);
        }
        WindowManager.GetInstance().Close<UIRankings>();
    }
    //显示钻石
    private void ShowDia()
    {
        // The early return keeps repeated clicks from replaying the sound and rebuilding the
        // slots.
        if (index == 1)
            return;
        index = 1;
        AudioController.Instance.SoundPlay("按钮点击");
        // Child 1 of each tab button is its selected highlight, and child 2 is its red dot (see
        // ShowRed).
        Btn_ZuanShi.transform.GetChild(1).gameObject.SetActive(true);
        Btn_MeiLiZhi.transform.GetChild(1).gameObject.SetActive(false);
        Btn_JIfen.transform.GetChild(1).gameObject.SetActive(false);
        InitCountent();
        // The flag is cleared before OuterRed and ShowRed, so both refresh without this tab's dot.
        PureSingleton<DataManager>.instance.iszuanshi = false;
        OuterRed();
        ShowRed();
    }
    //显示魅力
    private void ShowMeiLi()
    {
        if (index == 2)
            return;
        index = 2;
        AudioController.Instance.SoundPlay("按钮点击");
        Btn_ZuanShi.transform.GetChild(1).gameObject.SetActive(false);
        Btn_MeiLiZhi.transform.GetChild(1).gameObject.SetActive(true);
        Btn_JIfen.transform.GetChild(1).gameObject.SetActive(false);
        InitMeiLi();
        PureSingleton<DataManager>.instance.ismeili = false;
        OuterRed();
        ShowRed();
    }
    //显示积分
    private void ShowJIfen()
    {
        if (index == 3)
            return;
        index = 3;
        AudioController.Instance.SoundPlay("按钮点击");
        Btn_ZuanShi.transform.GetChild(1).gameObject.SetActive(false);
        Btn_MeiLiZhi.transform.GetChild(1).gameObject.SetActive(false);
        Btn_JIfen.transform.GetChild(1).gameObject.SetActive(true);
        InitJIfen();
        PureSingleton<DataManager>.instance.isjifen = false;
        OuterRed();
        ShowRed();
    }
    /// <summary>
    /// Fills Content slots 0-2 from xroles[0..2]. Each slot's head sprite comes from the current
    /// role's rolemodel, not from the listed player. The player's own row uses selfRanking[0].
    /// </summary>
    public void InitCountent()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = player.transform.GetChild(i).gameObject;
            slot.transform.Find("txt_Num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(xroles[i].diamondnum);
            slot.transform.Find("icon_item").GetComponent<Image>().sprite = LoadSprite("diamond");
            slot.transform.Find("head").GetComponent<Image>().sprite = LoadSprite(PureSingleton<DataManager>.instance.CurRole.rolemodel);
            slot.transform.Find("RankingUI/icon").GetComponent<Image>().sprite = LoadSprite("dia" + (i + 1));
            slot.transform.Find("txt_name").GetComponent<Text>().text = xroles[i].nickname;
        }
        MySelf.Find("txt_ranking").GetComponent<Text>().text = "第" + PureSingleton<DataManager>.instance.selfRanking[0] + "名";
        MySelf.Find("txt_Num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.diamondnum);
        effectNote.GetChild(0).gameObject.SetActive(true);
        effectNote.GetChild(1).gameObject.SetActive(false);
    }
    public void InitMeiLi()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = player.transform.GetChild(i).gameObject;
            // Charm reads entries 3 to 5, so slot 0 shows xroles[3].
            slot.transform.Find("txt_Num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(xroles[i + 3].charmvalue);
            // The item icon is found by child position 4 rather than by name, so the slot's child
            // order matters.
            slot.transform.GetChild(4).GetComponent<Image>().sprite = LoadSprite("meili");
            slot.transform.Find("head").GetComponent<Image>().sprite = LoadSprite(PureSingleton<DataManager>.instance.CurRole.rolemodel);
            slot.transform.Find("RankingUI/icon").GetComponent<Image>().sprite = LoadSprite("ml" + (i + 1));
            slot.transform.Find("txt_name").GetComponent<Text>().text = xroles[i + 3].nickname;
        }
        // selfRanking[1] is the player's charm rank.
        MySelf.Find("txt_ranking").GetComponent<Text>().text = "第" + PureSingleton<DataManager>.instance.selfRanking[1] + "名";
        MySelf.Find("txt_Num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(PureSingleton<DataManager>.instance.CurRole.charmvalue);
        effectNote.GetChild(0).gameObject.SetActive(false);
        effectNote.GetChild(1).gameObject.SetActive(true);
    }
    public void InitJIfen()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = player.transform.GetChild(i).gameObject;
            // Points read entries 6 to 8, so slot 2 shows xroles[8].
            slot.transform.Find("txt_Num").GetComponent<Text>().text = PureSingleton<Transition>.instance.ChangeChinese(xroles[i + 6].jifen);
            slot.transform.GetChild(4).GetComponent<Image>().sprite = LoadSprite("jifen");
            slot.transform.Find("head").GetComponent<Image>().sprite = LoadSprite(PureSingleton<DataManager>.instance.CurRole.rolemodel);
            slot.transform.Find("RankingUI/icon").GetComponent<Image>().sprite = LoadSprite("jifen" + (i + 1));
            slot.transform.Find("txt_name").GetComponent<Text>().text = xroles[i + 6].nickname;
        }
        MySelf.Find("txt_ranking").GetComponent<Text>().text = "第" + PureSingleton<DataManager>.instance.selfRanking[2] + "名";
        // Unlike the other two tabs, the player's own points are shown with ToString rather than
        // ChangeChinese.
        MySelf.Find("txt_Num").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.jifen.ToString();
        effectNote.GetChild(0).gameObject.SetActive(false);
        effectNote.GetChild(1).gameObject.SetActive(false);
    }
    //外边界面排行红点
    private void OuterRed()
    {
        // When intCanves is 1, the outside red dot belongs to UIButten; any other value targets
        // the UIChallenge window.
        if (PureSingleton<DataManager>.instance.intCanves == 1)
        {
            MonoSingletion<UIButten>.Instance.ShowRankingRed();
        }
        else
        {
            WindowManager.GetInstance().Get<UIChallenge>().ShowRankingRed();
        }
    }
    //刷新页面红点
    private void ShowRed()
    {
        // Child 2 of each tab button mirrors that tab's DataManager flag, both on and off.
        if (PureSingleton<DataManager>.instance.iszuanshi)
        {
            Btn_ZuanShi.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            Btn_ZuanShi.transform.GetChild(2).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.ismeili)
        {
            Btn_MeiLiZhi.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            Btn_MeiLiZhi.transform.GetChild(2).gameObject.SetActive(false);
        }
        if (PureSingleton<DataManager>.instance.isjifen)
        {
            Btn_JIfen.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            Btn_JIfen.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Holds the last sprite loaded; LoadSprite also returns it.
    /// </summary>
    Sprite sprite;
    /// <summary>
    /// Every lookup uses TuBiaoSpriteAtlas, so assetName must name a sprite in that atlas.
    /// </summary>
    private Sprite LoadSprite(string assetName)
    {
        sprite = sprites.LoadSprite("TuBiaoSpriteAtlas", assetName);
        return sprite;
    }
    /// <summary>
    /// Maps positions 0, 1 and 2 to icon1, icon2 and icon3, and any other number to null.
    /// </summary>
    private Sprite RankingTop(int num)
    {
        if (num == 0)
        {
            return LoadSprite("icon1");
        }
        else if (num == 1)
        {
            return LoadSprite("icon2");
        }
        else if (num == 2)
        {
            return LoadSprite("icon3");
        }
        return null;
    }
    /// <summary>
    /// Maps positions 0, 1 and 2 to three title strings, and any other number to null.
    /// </summary>
    private string RankingNameTop(int num)
    {
        if (num == 0)
        {
            return "世界首富";
        }
        else if (num == 1)
        {
            return "富甲一方";
        }
        else if (num == 2)
        {
            return "钻石王老五";
        }
        return null;
    }

}
