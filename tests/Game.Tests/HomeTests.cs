/*
 * Drives the home scene through the headless player and checks what the player would see after
 * each tap or wait. Each test builds a guest with Lobby or AtHome, then changes the role's data
 * before or after the scene loads. After that it clicks paths, waits for timers and reads both the
 * shown text and the DataManager fields. Own adds building records to DicDebris. Hint reads a hint
 * and closes it. InPlayDog checks that the play scene opened for a given building.
 */
using System;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The home (UIScene2): entering, the resident dog, buildings, the market and their income, taps and care.
public class HomeTests
{
    /// <summary>
    /// Build and Market end in a path separator or an index marker, so callers append the slot
    /// number or the button name; List is the content that holds the building entries for the slot
    /// picked.
    /// </summary>
    const string Home = "UICanvas/UIScene2/", Build = "UICanvas/LevelOne/UIJianZhuTuBiao/BtnJianZhu(Clone)#", List = "UICanvas/UIShowJianZhu/jianzhu/Viewport/Content/";
    const string Market = "UICanvas/LevelOne/UIShiChang/shichang/Viewport/Content/shichangItem(Clone)/Btn/";

    // A guest past the guide (its resident dog chosen at step 14) with a grade-6 dog, in the lobby; ready runs before the scene loads.
    static DataManager Lobby(Action<DataManager> ready = null)
    {
        return GameFixture.Guest(data =>
        {
            data.CurRole.doggrade = 6;
            data.CurRole.rzcfgid = 1001;
            data.CurRole.isupgradebox = true; // no box-upgrade offer over rich players
            // Registers dogs 1002 to 1006 as owned items of this role, next to the resident 1001
            // set above, so the resident-dog list has entries to pick from. ready runs after these
            // defaults so a test can override them, as the no-dog test does with rzcfgid 0.
            for (int dog = 1002; dog <= 1006; dog++) data.DicProItems[dog] = new XItem(dog, data.CurRole.roleid, 0);
            if (ready != null) ready(data);
        });
    }

    static DataManager AtHome(Action<DataManager> ready = null)
    {
        // The homeland button switches scenes, and the one-second wait lets that finish before the
        // caller's first click.
        DataManager data = Lobby(ready);
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 1");
        return data;
    }

    // Owned buildings of grade 1 (6001 + slot - 1); built ones stand in their slot.
    static void Own(DataManager data, bool built, params int[] slots)
    {
        // Key and cfgid are both 6000 + slot, so slot 2 becomes 6002, the name behind the
        // "6002(Clone)" object that later asserts look for. Type "XSjianzhu" means already
        // standing; "jianzhu" means owned but not yet placed.
        foreach (int slot in slots)
            data.DicDebris[6000 + slot] = new XDebris { cfgid = 6000 + slot, num = 1, pos = slot, type = built ? "XSjianzhu" : "jianzhu", roleid = data.CurRole.roleid };
    }

    static string Hint()
    {
        // Closing right after reading keeps the hint from staying open over the next step's
        // clicks.
        string hint = GameFixture.Run("show UICanvas/LevelTwo/UIHint");
        GameFixture.Run("click UICanvas/LevelTwo/UIHint/Btn_close");
        return hint;
    }

    static bool InPlayDog(DataManager data, int jzid)
    {
        // The wait lets the scene switch settle. The result is true only if all three hold:
        // intCanves is 4, jzid is the requested building, and the UICanvas root carries a
        // PlayDogManger.
        GameFixture.Run("wait 1");
        return data.intCanves == 4 && data.jzid == jzid && HeadlessPlayer.Find("UICanvas").TryGetComponent(out PlayDogManger _);
    }

    [Fact]
    public void HomeOpensWithAGradeSixDogAndReturnsToTheLobby()
    {
        DataManager data = Lobby();
        // The grade is lowered after the lobby has loaded, so the button is visible but refuses;
        // intCanves staying 1 shows no scene switch happened.
        data.CurRole.doggrade = 5;
        string toast = GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "show UICanvas/Hint(Clone)");
        Assert.Contains("升级至六级狗狗可以解锁", toast);
        Assert.Equal(1, data.intCanves);

        data.CurRole.doggrade = 6;
        string home = GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 1", "show " + Home);
        Assert.Equal(2, data.intCanves);
        Assert.Contains("铲屎官你回来啦，汪！", home);
        Assert.Contains("MoodSlider value=100/100", home);

        GameFixture.Run("click " + Home + "HomebottomPanelCanvas/bottomPanel/Btn_Return");
        Assert.Equal(1, data.intCanves);
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene1").activeSelf);
        Assert.False(HeadlessPlayer.Find("UICanvas/UIScene2").activeSelf);
    }

    [Fact]
    public void AnOwnedDogMovesInAndALockedOneCannot()
    {
        DataManager data = AtHome();
        const string Dogs = "UICanvas/LevelOne/UICatHome/ShopPrefab1/Viewport/Content/HomeItem(Clone)#";
        string list = GameFixture.Run("click " + Home + "HomebottomPanelCanvas/bottomPanel/Btn_CatHome", "show UICanvas/LevelOne/UICatHome");
        Assert.Contains("Btn_guizu", list);
        Assert.Contains("贵族狗狗1", list);

        // Entry 4 needs a higher dog grade than this role's 6, so rzcfgid stays 1001 and the entry
        // reads as locked.
        GameFixture.Run("click " + Dogs + "4/Btn_ruzhuzhong"); // 7级狗狗, not yet reached
        Assert.Equal(1001, data.CurRole.rzcfgid);
        Assert.Contains("未解锁", GameFixture.Run("show " + Dogs + "4"));

        // Entry 1 is the owned 1004: it becomes the resident, the home shows its line and its
        // model "1004(Clone)" is spawned.
        GameFixture.Run("click " + Dogs + "1/Btn_ruzhuzhong"); // 4级狗狗
        Assert.Equal(1004, data.CurRole.rzcfgid);
        Assert.Contains("入住中", GameFixture.Run("show " + Dogs + "1"));
        Assert.Contains("好漂亮的家，我以后就住在这里汪！", GameFixture.Run("show " + Home + "hint"));
        Assert.NotNull(HeadlessPlayer.Find("1004(Clone)"));
    }

    [Fact]
    public void AnItemShowsItsDescription()
    {
        AtHome();
        string bubble = GameFixture.Run("click " + Home + "HomebottomPanelCanvas/bottomPanel/Btn_CatHome", "click UICanvas/LevelOne/UICatHome/Btn/Btn_pro",
            "click UICanvas/LevelOne/UICatHome/ShopPrefab3/Viewport/Content/ProItem(Clone)", "show UICanvas/LevelOne/DescribeLeft(Clone)");
        Assert.Contains("txt_describe \"和狗狗玩飞盘\"", bubble);
    }

    [Fact]
    public void AnUnlockedBuildingIsBuiltAndALockedOneRefused()
    {
        // Slot 2 is owned but not built and slot 1 is not owned at all, so the same three taps
        // succeed for 2 and are refused for 1.
        DataManager data = AtHome(d => Own(d, false, 2));
        GameFixture.Run("click " + Home + "Btn_zhuangxiu", "click " + Build + "2/Btn_icon", "click " + List + "jianzhuItem(Clone)/Btn_item");
        Assert.NotNull(HeadlessPlayer.Find("6002(Clone)")); // the preview
        GameFixture.Run("click UICanvas/UIShowJianZhu/Btn_Ok");
        Assert.Equal("XSjianzhu", data.DicDebris[6002].type);
        Assert.Equal(6002, data.jianzhuCfgid[2]);

        // The refusal leaves jianzhuCfgid[1] at 0, while the built slot 2 above holds 6002.
        GameFixture.Run("click " + Build + "1/Btn_icon", "click " + List + "jianzhuItem(Clone)/Btn_item", "click UICanvas/UIShowJianZhu/Btn_Ok");
        Assert.Contains("建筑还没解锁呢，快去解锁吧！", Hint());
        Assert.Equal(0, data.jianzhuCfgid[1]);
    }

    [Fact]
    public void TheMarketIsBoughtUpgradedAndFinishedAtOnce()
    {
        DataManager data = AtHome();
        // With 150,000,000 gold, the 100,000,000 price leaves 50,000,000. The upgrade timer starts
        // at 10800 s, which is three hours.
        data.CurRole.goldnum = 150000000;
        string[] buy = { "click " + Build + "8/Btn_icon", "click " + List + "shichangJianZhuItem(Clone)/Btn_item", "click UICanvas/UIShowJianZhu/Btn_Ok" };
        GameFixture.Run("click " + Home + "Btn_zhuangxiu");
        GameFixture.Run(buy);
        Assert.Contains("确定需要花费1亿金币购买吗？", GameFixture.Run("show UICanvas/LevelOne/UIShiChangHint"));
        GameFixture.Run("click UICanvas/LevelOne/UIShiChangHint/Btn_Affirm");
        Assert.Equal(50000000, data.CurRole.goldnum);
        Assert.Equal(10800, data.xTime.shichangupgradetime);
        Hint();

        GameFixture.Run(buy);
        Assert.Contains("市场升级时间未冷却！", Hint());
        // Two seconds into the three-hour timer the label reads 02:59:5x, so only the prefix is
        // matched.
        string label = GameFixture.Run("click UICanvas/UIShowJianZhu/Btn_Close", "click " + Home + "Btn_zhuangxiu", "wait 2", "show " + Home + "hint/shichangTime(Clone)");
        Assert.Contains("02:59:5", label);

        // Confirming the speed-up finishes the upgrade at once: shichangcfgid goes from the
        // starting 3081 to 3082 and the new model appears.
        GameFixture.Run("click " + Home + "hint/shichangTime(Clone)/Btn_Shengji", "click UICanvas/LevelOne/UIJiaSuShiChang/Btn_Affirm", "wait 2");
        Assert.Equal(3082, data.CurRole.shichangcfgid);
        Assert.NotNull(HeadlessPlayer.Find("3082(Clone)"));

        GameFixture.Run("click " + Home + "Btn_zhuangxiu");
        GameFixture.Run(buy); // 高级市场 costs 5亿
        // The next market costs 500,000,000, well above the 50,000,000 left, so the purchase is
        // refused and the gold stays untouched.
        Assert.Contains("金币不足，快去商城获取吧！", Hint());
        Assert.Equal(50000000, data.CurRole.goldnum);
    }

    [Fact]
    public void TheMarketSellsForGoldAndGivesThreeFreeItemsADay()
    {
        DataManager data = AtHome();
        data.CurRole.goldnum = 1500;
        // Buying from the 3081 market costs 1000, leaving 1500 − 1000 = 500. The next price shown
        // is 2000, more than 500, so the second buy is refused.
        GameFixture.Run("click 3081(Clone)", "click " + Market + "Btn_get", "click UICanvas/LevelTwo/UIAward/Btn_Affirm");
        Assert.Equal(500, data.CurRole.goldnum);
        Assert.Equal(1, data.DicDebris[3001].num);
        Assert.Contains("txt_price \"2000\"", GameFixture.Run("show " + Market + "Btn_get"));
        GameFixture.Run("click " + Market + "Btn_get");
        Assert.Contains("金币不足，快去商城中获取吧！", Hint());

        // Three free claims take the count from 1 to 4 and the day counter to 3; the fourth claim
        // is refused and the count stays 4.
        for (int i = 0; i < 3; i++) GameFixture.Run("click " + Market + "Btn_mianfei", "click UICanvas/LevelTwo/UIAward/Btn_Affirm");
        Assert.Equal(4, data.DicDebris[3001].num);
        Assert.Equal(3, data.xDayUpdate.shichangpro1onetimes);
        GameFixture.Run("click " + Market + "Btn_mianfei");
        Assert.Contains("今日次数已用完，明天再来吧！", Hint());
        Assert.Equal(4, data.DicDebris[3001].num);
    }

    [Fact]
    public void ABuildingsRingFillsOverThirtySecondsAndATapPaysIt()
    {
        // A 1级狗狗 on the shelf earns 2 x (1 + Speed 1) a tick; the pool (Earnings 1) pays 30 ticks of that.
        DataManager data = AtHome(d => { Own(d, false, 2); d.DicItem[3].cfgid = 1001; });
        // Built here through the decorate screen rather than Own(true), so the ring starts from
        // the moment of building; the second Btn_zhuangxiu leaves decorate mode.
        const string Ring = Home + "JianZhuEarningsNote/JianZhuEarnings(Clone)";
        GameFixture.Run("click " + Home + "Btn_zhuangxiu", "click " + Build + "2/Btn_icon", "click " + List + "jianzhuItem(Clone)/Btn_item",
            "click UICanvas/UIShowJianZhu/Btn_Ok", "click " + Home + "Btn_zhuangxiu");
        Image ring = HeadlessPlayer.Find(Ring + "/huan").GetComponent<Image>();
        // 15 of the pool's 30 ticks gives a fill of about 0.5. After 31 s in all the ring is full.
        GameFixture.Run("wait 15");
        Assert.InRange(ring.fillAmount, 0.45f, 0.55f);
        GameFixture.Run("wait 16");
        Assert.Equal(1, ring.fillAmount);

        double gold = data.CurRole.goldnum;
        string paid = GameFixture.Run("click " + Ring + "/gold/yidongguadian/Btn_gold", "show " + Home + "HomeGold(Clone)");
        Assert.Contains("txt_gold \"+120\"", paid);
        // 30 ticks of 2 × (1 + 1) = 4 make the +120 shown. The range up to 124 leaves room for one
        // more 4-gold tick arriving in the same step.
        Assert.InRange(data.CurRole.goldnum - gold, 120, 124);
        // The tap resets this building's timer to 0, so the ring starts filling again.
        Assert.Equal(0, data.xTime.jzpos2time);
    }

    [Fact]
    public void TappingTheDogAndBuildingsOpensTheirPlacesOnceADogLivesThere()
    {
        DataManager data = AtHome(d => Own(d, true, 1, 3, 4));
        // At step 13 no dog lives in the home yet, so building taps give a hint and the scene
        // stays on 2.
        data.CurRole.step = 13;
        GameFixture.Run("click 6003(Clone)/jianzhu/sprite/click");
        Assert.Contains("狗狗还没入住呢！", Hint());
        Assert.Equal(2, data.intCanves);

        // At step 23 the same taps act: the dog answers, 6001 opens the dog window and 6004 opens
        // the play scene for building 4.
        data.CurRole.step = 23;
        Assert.Contains("生活终于对我这只可爱的小狗子下手了吗", GameFixture.Run("click 1001(Clone)", "show " + Home + "hint"));
        GameFixture.Run("click 6001(Clone)/jianzhu/sprite/click");
        Assert.NotNull(WindowManager.GetInstance().Get<UICatHome>());
        GameFixture.Run("click UICanvas/LevelOne/UICatHome/Btn_close", "click 6004(Clone)/jianzhu/sprite/click");
        Assert.True(InPlayDog(data, 4));
    }

    [Fact]
    public void AnUnhappyDogAsksForCareAndItsBubbleLeadsToTheCanteen()
    {
        // Mood 10 is low. After 30 s the home raises a bubble, and its Go button opens the play
        // scene for building 3.
        DataManager data = AtHome(d => d.CurRole.moodvalue = 10);
        string hint = GameFixture.Run("wait 30", "show " + Home + "hint");
        Assert.Contains("QiPao(Clone)", hint);
        Assert.Contains("我现在心情不太好，陪我玩会汪！", hint);
        GameFixture.Run("click " + Home + "hint/QiPao(Clone)/Btn_Go");
        Assert.True(InPlayDog(data, 3));
    }

    [Fact]
    public void AnUnhappyHomeWithNoDogYetShowsNoLine()
    {
        // Step 13 together with rzcfgid 0 means no dog lives here, so even at low mood and after
        // the same wait no dialogue appears.
        AtHome(d => { d.CurRole.step = 13; d.CurRole.rzcfgid = 0; d.CurRole.moodvalue = 10; });
        Assert.DoesNotContain("DialogueHint", GameFixture.Run("wait 31", "show " + Home + "hint"));
    }

    [Fact]
    public void TheMoodWindowShowsTheMoodAndLeadsToThePool()
    {
        // The slider shows the mood set before loading, 40 of 100. Its clean button leads to the
        // play scene for building 2.
        DataManager data = AtHome(d => d.CurRole.moodvalue = 40);
        string window = GameFixture.Run("click " + Home + "HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/Btn_openWin", "show UICanvas/LevelOne/UIXingQing");
        Assert.Contains("MoodSlider value=40/100", window);
        GameFixture.Run("click UICanvas/LevelOne/UIXingQing/Btn_qingjie");
        Assert.True(InPlayDog(data, 2));
    }

    [Fact]
    public void AFullyBuiltHomeOffersAPhoto()
    {
        // All seven slots are built. Toggling decorate mode on and off then offers the photo
        // prompt.
        DataManager data = AtHome(d => Own(d, true, 1, 2, 3, 4, 5, 6, 7));
        GameFixture.Run("click " + Home + "Btn_zhuangxiu", "click " + Home + "Btn_zhuangxiu");
        Assert.Contains("拍下你的家园", GameFixture.Run("show UICanvas/LevelTwo/UIPaiZhaoHint"));
        GameFixture.Run("click UICanvas/LevelTwo/UIPaiZhaoHint/Btn_Affirm");
        // The home is hidden while the photo window is open and shown again when it closes, and
        // the window is removed from the registry.
        Assert.False(HeadlessPlayer.Find("UICanvas/UIScene2").activeSelf);
        Assert.NotNull(WindowManager.GetInstance().Get<UIPaiZhao>());

        GameFixture.Run("click UICanvas/UIPaiZhao/Btn_close");
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene2").activeSelf);
        Assert.False(WindowManager._windows.ContainsKey("UIPaiZhao"));
    }
}
