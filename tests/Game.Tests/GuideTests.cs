using Xunit;

// The new-player guide, from a new guest role (step 0, isnew) through the comic, the character and the first merge.
public class GuideTests
{
    const string Select = "UICanvas/LevelOne/UISelectRole";
    const string Shelf = "Canvas/Shelf/Gezi(Clone)";

    static string NewGuest()
    {
        GameFixture.Start();
        return GameFixture.Run("click Logon/LoginButton/TouristBtn", "wait 10", "show UICanvas/LevelOne");
    }

    [Fact]
    public void B1TheComicIsSkippedToCharacterCreation()
    {
        Assert.Contains("UIManHua", NewGuest());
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

        foreach (string name in new[] { "", "七个字的名字啊", "小 白", "小马" })
        {
            string refused = GameFixture.Run("type " + Select + "/InputField " + name, "click " + Select + "/Btn_affirm", "show " + Select + "/txt_explain");
            Assert.Contains("请输入6字符以内的合规昵称！", refused);
        }
        string made = GameFixture.Run("click " + Select + "/Btn_left", "type " + Select + "/InputField 小白", "click " + Select + "/Btn_affirm", "show UICanvas");

        XRole role = DataManager.instance.CurRole;
        Assert.Equal("小白", role.nickname);
        Assert.Equal("woman", role.rolemodel);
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
        for (int i = 0; i < 5; i++) GameFixture.Run("click UICanvas/UIFrontGuide/temp/Btn_Speed/Btn_Speed");
        GameFixture.Run("wait 6");
        Assert.Equal(2, DataManager.instance.CurRole.step);

        GameFixture.Run("click " + Shelf + "/Gezi1/1/103(Clone)", "wait 2");
        Assert.Equal(4, DataManager.instance.CurRole.step);

        GameFixture.Run("drag " + Shelf + "/Gezi1/1/1001 " + Shelf + "/Gezi2/2/1001", "wait 1");
        Assert.Equal(7, DataManager.instance.CurRole.step);
        Assert.Equal(1002, DataManager.instance.DicItem[2].cfgid);
        Assert.Null(WindowManager.GetInstance().Get<UIFrontGuide>());
    }

    // A guest in the lobby at a given guide step, past the comic and the first merge.
    static DataManager AtStep(int step, int doggrade)
    {
        GameFixture.Start();
        GameFixture.Run("click Logon/LoginButton/TouristBtn", "wait 1");
        DataManager.instance.CurRole.step = step;
        DataManager.instance.CurRole.doggrade = doggrade;
        for (int grade = 1; grade <= doggrade; grade++) DataManager.instance.DicPrice[grade] = new XPrice(DataManager.instance.CurRole.roleid, grade, 1000 * grade);
        GameFixture.Run("wait 9");
        return DataManager.instance;
    }

    [Fact]
    public void B4EachTourStepOpensOnItsTriggerAndClosesOnItsButton()
    {
        DataManager data = AtStep(7, 6);
        GameFixture.Run("click UICanvas/LevelOne/UINewPlayerGuide/panel1/Btn", "wait 2");
        Assert.NotNull(WindowManager.GetInstance().Get<UIShop>());
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_shipinshop", "wait 5");
        Assert.Equal(8, data.CurRole.step);

        GameFixture.Run("click UICanvas/LevelTwo/UIShopAward/Btn_closeWin", "wait 1", "click UICanvas/LevelOne/UIShop/Btn_close", "wait 2",
            "click UICanvas/LevelOne/UINewPlayerGuide/panel2/Btn", "wait 2");
        Assert.NotNull(WindowManager.GetInstance().Get<UICatPhotoes>());
        data.CurRole.goldnum = 100000;
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_price/Btn_price", "wait 2");
        Assert.Equal(10, data.CurRole.step);

        GameFixture.Run("click UICanvas/LevelOne/UICatPhotoes/Btn/Btn_closePhoto", "wait 2", "click UICanvas/LevelOne/UINewPlayerGuide/panel4/Btn", "wait 2");
        Assert.Equal(11, data.CurRole.step);
        Assert.Equal(2, data.intCanves);
    }

    [Fact]
    public void B5TheBoxUpgradeIsOfferedAt1600000Gold()
    {
        DataManager data = AtStep(23, 6);
        data.CurRole.goldnum = 1599999;
        GameFixture.Run("wait 3");
        Assert.Null(WindowManager.GetInstance().Get<UINewPlayerGuide>());

        data.CurRole.goldnum = 1600000;
        GameFixture.Run("wait 3", "click UICanvas/LevelOne/UINewPlayerGuide/panel3/Btn", "wait 1");
        Assert.NotNull(WindowManager.GetInstance().Get<UIUpgradeBox>());
        GameFixture.Run("click UICanvas/LevelTwo/UINewPlayerMask/temp/Btn_Get", "wait 1");
        Assert.True(data.CurRole.isupgradebox);
        Assert.Equal(2, data.CurRole.gradebox);
    }
}
