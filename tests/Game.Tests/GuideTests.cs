using Xunit;

// The new-player guide, from a new guest role (step 0, isnew) through the comic, the character and the first merge.
public class GuideTests
{
    const string Select = "UICanvas/LevelOne/UISelectRole";
    const string Shelf = "Canvas/Shelf/Gezi(Clone)";

    static string NewGuest()
    {
        GameFixture.Start();
        // The listing of LevelOne, which B1 checks for the comic.
        return GameFixture.Run("click Logon/LoginButton/TouristBtn", "wait 10", "show UICanvas/LevelOne");
    }

    [Fact]
    public void B1TheComicIsSkippedToCharacterCreation()
    {
        Assert.Contains("UIManHua", NewGuest());
        // A new guest starts at step 0.
        Assert.Equal(0, DataManager.instance.CurRole.step);

        string shown = GameFixture.Run("click UICanvas/LevelOne/UIManHua/Btn_tiaoguo", "wait 3", "show UICanvas/LevelOne");

        Assert.DoesNotContain("UIManHua", shown);
        Assert.Contains("UISelectRole", shown);
    }

    [Fact]
    public void B2TheCharacterTakesAFairNameAndModel()
    {
        NewGuest();
        GameFixture.Run("click UICanvas/LevelOne/UIManHua/Btn_tiaoguo", "wait 3");

        // Each of these is refused with the same message, the field being retyped each time.
        foreach (string name in new[] { "", "七个字的名字啊", "小 白", "小马" })
        {
            string refused = GameFixture.Run("type " + Select + "/InputField " + name, "click " + Select + "/Btn_affirm", "show " + Select + "/txt_explain");
            Assert.Contains("请输入6字符以内的合规昵称！", refused);
        }
        // Btn_left switches the model to woman before the name is taken.
        string made = GameFixture.Run("click " + Select + "/Btn_left", "type " + Select + "/InputField 小白", "click " + Select + "/Btn_affirm", "show UICanvas");

        XRole role = DataManager.instance.CurRole;
        Assert.Equal("小白", role.nickname);
        Assert.Equal("woman", role.rolemodel);
        // Naming moves the guide from step 0 to 1 and opens UIFrontGuide.
        Assert.Equal(1, role.step);
        Assert.Contains("txt_nickname \"小白\"", made);
        Assert.Contains("UIFrontGuide", made);
    }

    [Fact]
    public void B3TheScriptedFirstMergeEndsAtStepSeven()
    {
        NewGuest();
        GameFixture.Run("click UICanvas/LevelOne/UIManHua/Btn_tiaoguo", "wait 3", "type " + Select + "/InputField 小白",
            "click " + Select + "/Btn_affirm", "wait 1", "click UICanvas/UIFrontGuide/BtnClick");
        // Five speed taps, then six seconds, take the guide to step 2.
        for (int i = 0; i < 5; i++) GameFixture.Run("click UICanvas/UIFrontGuide/temp/Btn_Speed/Btn_Speed");
        GameFixture.Run("wait 6");
        Assert.Equal(2, DataManager.instance.CurRole.step);

        // Tapping the 103 item moves to step 4.
        GameFixture.Run("click " + Shelf + "/Gezi1/1/103(Clone)", "wait 2");
        Assert.Equal(4, DataManager.instance.CurRole.step);

        // Merging the two 1001s leaves a 1002 in DicItem[2], reaches step 7 and closes
        // UIFrontGuide.
        GameFixture.Run("drag " + Shelf + "/Gezi1/1/1001 " + Shelf + "/Gezi2/2/1001", "wait 1");
        Assert.Equal(7, DataManager.instance.CurRole.step);
        Assert.Equal(1002, DataManager.instance.DicItem[2].cfgid);
        Assert.Null(WindowManager.GetInstance().Get<UIFrontGuide>());
    }

    // A guest in the lobby at a given guide step, past the comic and the first merge.
    static DataManager AtStep(int step, int doggrade)
    {
        // Guest sets step 23 before ready, so the step given here wins.
        return GameFixture.Guest(data =>
        {
            data.CurRole.step = step;
            data.CurRole.doggrade = doggrade;
            // Same prices as the album tests: 1000 per grade.
            for (int grade = 1; grade <= doggrade; grade++) data.DicPrice[grade] = new XPrice(data.CurRole.roleid, grade, 1000 * grade);
        });
    }

    [Fact]
    public void B4EachTourStepOpensOnItsTriggerAndClosesOnItsButton()
    {
        DataManager data = AtStep(7, 6);
        // The step-7 prompt opens the shop; its video button moves to step 8.
        GameFixture.Run("click UICanvas/LevelOne/UINewPlayerGuide/panel1/Btn", "wait 2");
        Assert.NotNull(WindowManager.GetInstance().Get<UIShop>());
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_shipinshop", "wait 5");
        Assert.Equal(8, data.CurRole.step);

        GameFixture.Run("click UICanvas/LevelTwo/UIShopAward/Btn_closeWin", "wait 1", "click UICanvas/LevelOne/UIShop/Btn_close", "wait 2",
            "click UICanvas/LevelOne/UINewPlayerGuide/panel2/Btn", "wait 2");
        Assert.NotNull(WindowManager.GetInstance().Get<UICatPhotoes>());
        data.CurRole.goldnum = 100000;
        // Buying through the mask with enough gold moves 8 → 10.
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_price/Btn_price", "wait 2");
        Assert.Equal(10, data.CurRole.step);

        GameFixture.Run("click UICanvas/LevelOne/UICatPhotoes/Btn/Btn_closePhoto", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel4/Btn", "wait 2");
        Assert.Equal(11, data.CurRole.step);
        Assert.Equal(2, data.intCanves);
    }

    [Fact]
    public void B4TheHomeAndRaceStepsOpenOnTheirTriggersAndClose()
    {
        DataManager data = AtStep(11, 7);
        // Dogs 1001 to 1007 are given to the role before the home steps run.
        for (int dog = 1001; dog <= 1007; dog++) data.DicProItems[dog] = new XItem(dog, data.CurRole.roleid, 0);
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel1/Btn", "wait 2",
            "click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_jianzu", "wait 5");
        Assert.Equal(12, data.CurRole.step);
        // Step 12 grants one of item 6001.
        Assert.Equal(1, data.DicDebris[6001].num);

        GameFixture.Run("click UICanvas/LevelTwo/UIShopAward/Btn_closeWin", "wait 1", "click UICanvas/LevelOne/UIShop/Btn_close", "wait 2",
            "click UICanvas/LevelOne/UINewPlayerGuide/panel7/Btn", "wait 2", "click UICanvas/LevelTwo/UINewPlayerMask/temp/BtnJianZhu(Clone)/Btn_icon", "wait 1",
            "click UICanvas/UINewPlayerMask/temp/Btn_item", "wait 1", "click UICanvas/UINewPlayerMask/temp/Btn_Ok", "wait 1");
        // Placing it marks its type XSjianzhu at step 14.
        Assert.Equal(14, data.CurRole.step);
        Assert.Equal("XSjianzhu", data.DicDebris[6001].type);

        GameFixture.Run("click UICanvas/UIScene2/Btn_zhuangxiu", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel8/Btn", "wait 2",
            "click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_ruzhuzhong", "wait 1");
        Assert.Equal(15, data.CurRole.step);
        Assert.Equal(1005, data.CurRole.rzcfgid); // the home list starts 4 below the grade-7 dog

        GameFixture.Run("click UICanvas/LevelOne/UICatHome/Btn_close", "wait 1", "click UICanvas/UIScene2/HomebottomPanelCanvas/bottomPanel/Btn_Return", "wait 2",
            "click UICanvas/LevelOne/UINewPlayerGuide/panel9/Btn", "wait 2");
        Assert.Equal(16, data.CurRole.step);
        Assert.NotNull(RaceGame.UIRace.Instance);

        GameFixture.Run("click UICanvas/LevelOne/UINewPlayerGuide/panel10/Btn", "wait 2");
        Assert.NotNull(WindowManager.GetInstance().Get<UIChallenge>());
        Assert.Equal(18, data.CurRole.step); // 16 → 17 on the tap, 17 → 18 once the rivals are dealt

        GameFixture.Run("click UICanvas/LevelOne/UIChallenge/Content/rival1", "click UICanvas/LevelOne/UIChallenge/Btn_Begin", "wait 4.1");
        // Waits at most 90 seconds for the race to end, so a stuck race fails the assert below
        // instead of hanging.
        for (int i = 0; i < 90 && !WindowManager._windows.ContainsKey("UIRaceAward"); i++) GameFixture.Run("wait 1");
        GameFixture.Run("wait 1", "click UICanvas/UINewPlayerMask/temp/Btn_close", "wait 1", "click UICanvas/UINewPlayerGuide/panel4/Btn", "wait 2");
        Assert.Equal(19, data.CurRole.step);
        Assert.Equal(2, data.intCanves);

        GameFixture.Run("click UICanvas/LevelOne/UINewPlayerGuide/panel12/Btn", "wait 2", "click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_mianfei", "wait 2");
        Assert.Equal(20, data.CurRole.step);
        Assert.NotNull(WindowManager.GetInstance().Get<UIAward>());
    }

    [Fact]
    public void B4ThePlaygroundAndStreetLampStepsClose()
    {
        DataManager data = AtStep(20, 7);
        data.CurRole.rzcfgid = 1005; // the resident dog moved in at step 14
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel11/bg", "wait 3");
        Assert.Equal(21, data.CurRole.step);
        Assert.Equal(4, data.intCanves); // the playground (PlayDog)

        data.CurRole.isludeng = true; // set by task 28's second stage, which also unlocks the lamp 3061
        // The lamp unlocked (num 1), as task 28 leaves it.
        data.DicDebris[3061] = new XDebris { cfgid = 3061, debrisnum = 10, num = 1, pos = 5, type = "jz" };
        GameFixture.Run("click UICanvas/UIScene/HomeHeadPanelCanvas/HeadPanel/Btn_CloseWin", "wait 2", "click UICanvas/UIScene2/HomebottomPanelCanvas/bottomPanel/Btn_Return", "wait 2",
            "click UICanvas/LevelOne/UINewPlayerGuide/panel4/Btn", "wait 3");
        Assert.Equal(22, data.CurRole.step);

        GameFixture.Run("click UICanvas/LevelOne/UINewPlayerGuide/panel7/Btn", "wait 2", "click UICanvas/LevelTwo/UINewPlayerMask/temp/BtnJianZhu(Clone)/Btn_icon", "wait 1",
            "click UICanvas/UINewPlayerMask/temp/Btn_item", "wait 1", "click UICanvas/UINewPlayerMask/temp/Btn_Ok", "wait 1");
        Assert.Equal(23, data.CurRole.step);
        // Placing the lamp reaches step 23 and clears isludeng.
        Assert.False(data.CurRole.isludeng);
        Assert.Equal("XSjianzhu", data.DicDebris[3061].type);
    }

    [Fact]
    public void B4AStreetLampStillLockedIsRefusedAndTheStepStays()
    {
        DataManager data = AtStep(22, 7);
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel7/Btn", "wait 2",
            "click UICanvas/LevelTwo/UINewPlayerMask/temp/BtnJianZhu(Clone)/Btn_icon", "wait 1", "click UICanvas/UINewPlayerMask/temp/Btn_item", "wait 1",
            "click UICanvas/UINewPlayerMask/temp/Btn_Ok");
        // No 3061 entry was set, so the lamp is locked and the step stays at 22.
        Assert.Contains("建筑还没解锁呢，快去解锁吧！", GameFixture.Run("show UICanvas/LevelTwo/UIHint"));
        Assert.Equal(22, data.CurRole.step);
    }

    [Fact]
    public void B5TheBoxUpgradeIsOfferedAt1600000Gold()
    {
        DataManager data = AtStep(23, 6);
        // One gold below the threshold: no guide window.
        data.CurRole.goldnum = 1599999;
        GameFixture.Run("wait 3");
        Assert.Null(WindowManager.GetInstance().Get<UINewPlayerGuide>());

        // 1600000 itself is enough; the threshold is inclusive.
        data.CurRole.goldnum = 1600000;
        GameFixture.Run("wait 3", "click UICanvas/LevelOne/UINewPlayerGuide/panel3/Btn", "wait 1");
        Assert.NotNull(WindowManager.GetInstance().Get<UIUpgradeBox>());
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_Get", "wait 1");
        Assert.True(data.CurRole.isupgradebox);
        // Taking the upgrade sets isupgradebox and raises gradebox to 2.
        Assert.Equal(2, data.CurRole.gradebox);
    }
}
