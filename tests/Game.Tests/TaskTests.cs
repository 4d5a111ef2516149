using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// Tasks and sign-in (JOBS.md F): the lobby banner, the task window and its rows.
public class TaskTests
{
    const string Banner = "UICanvas/UIScene1/hint/taskSortNote/TaskSort(Clone)/";
    const string Task = "UICanvas/LevelOne/UITask/";
    const double Earnings = 5;

    // A player in the lobby past the new-player guide (a QQ user when named, so the server's copy can be read back).
    static DataManager Lobby(string qq = null)
    {
        GameFixture.Start();
        cn.sharesdk.unity3d.ShareSDK.UserId = qq;
        GameFixture.Run(qq == null ? "click Logon/LoginButton/TouristBtn" : "click Logon/LoginButton/QQBtn", "wait 1");
        DataManager data = DataManager.instance;
        data.CurRole.step = 23;
        GameFixture.Run("wait 9");
        // The 3 s income tick sets earnings to the shelf's income (none here): right after one, earnings are set by hand.
        data.CurRole.earnings = -1;
        while (data.CurRole.earnings == -1) HeadlessPlayer.Frame();
        data.CurRole.earnings = Earnings;
        return data;
    }

    [Fact]
    public void TheBannerClaimsTheFirstClaimableTaskThenGoesToTheNext()
    {
        DataManager data = Lobby();
        data.DicTask[4].isfinish = 1;
        Assert.Contains("\"领取 每日签到 奖励\"", GameFixture.Run("show " + Banner + "Get"));

        string shown = GameFixture.Run("click " + Banner + "Get/mask/Btn_GetTask", "show " + Banner + "Get");
        Assert.Equal(2, data.DicTask[2].isfinish);
        Assert.Contains("\"领取 钻石排行进入前三 奖励\"", shown);

        double gold = data.CurRole.goldnum;
        shown = GameFixture.Run("click " + Banner + "Get/mask/Btn_GetTask", "show " + Banner + "Get");
        Assert.Equal(2, data.DicTask[4].isfinish);
        Assert.Equal(gold + 30 * Earnings, data.CurRole.goldnum);
        Assert.Contains("\"领取 狗狗心情达到100 奖励\"", shown); // the lobby's start counted a mood of 100

        Assert.Contains("\"陪狗狗玩耍\"", GameFixture.Run("click " + Banner + "Get/mask/Btn_GetTask", "show " + Banner + "Go"));
        shown = GameFixture.Run("click " + Banner + "Go/mask/Btn_GoTask", "show UICanvas/LevelTwo");
        Assert.Contains("家园未开启！", shown);
    }

    static int Rows(string list)
    {
        return HeadlessPlayer.Find(Task + list + "/Viewport/Content").transform.childCount;
    }

    static string Server(string path)
    {
        return new HttpClient().GetStringAsync(HTTPDate.BaseUrl + path).Result;
    }

    [Fact]
    public void TheTaskWindowShowsThreeTabsAndTheChestStripOnTheRaceTab()
    {
        Lobby();
        GameFixture.Run("click " + Banner + "Get/Btn_Get");
        Assert.True(WindowManager._windows.ContainsKey("UITask"));
        Assert.Equal(11, Rows("TaskView"));
        Assert.Equal(9, Rows("principalDateView"));
        Assert.Equal(5, Rows("zhoubisai"));
        Assert.DoesNotContain("baoxiang", GameFixture.Run("show " + Task));

        GameFixture.Run("click " + Task + "Btn/Btn_zhoubisai");
        Assert.Equal(1f, HeadlessPlayer.Find(Task + "zhoubisai").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, HeadlessPlayer.Find(Task + "TaskView").GetComponent<CanvasGroup>().alpha);
        Assert.Contains("Content", GameFixture.Run("show " + Task + "baoxiang"));

        GameFixture.Run("click " + Task + "Btn/Btn_principal", "click " + Task + "Btn/Btn_Close");
        Assert.False(WindowManager._windows.ContainsKey("UITask"));
    }

    [Fact]
    public void ClaimingRowsPaysAndStepsTheTasksAndTheServerKeepsIt()
    {
        DataManager data = Lobby("task-claimer");
        data.DicTask[22].awardtimes = 1;
        double gold = data.CurRole.goldnum, diamonds = data.CurRole.diamondnum;
        GameFixture.Run("click " + Banner + "Get/Btn_Get", "click " + Task + "TaskView/Viewport/Content/TaskItem(Clone)/Btn/Btn_Get");
        Assert.Equal(2, data.DicTask[10].isfinish);
        Assert.Equal(gold + 20 * Earnings, data.CurRole.goldnum);

        GameFixture.Run("click " + Task + "Btn/Btn_principal", "click " + Task + "principalDateView/Viewport/Content/TaskItem(Clone)/Btn/Btn_Get");
        Assert.Equal(1, data.DicTask[22].targetnext);
        Assert.Equal(0, data.DicTask[22].awardtimes);
        Assert.Equal(diamonds + 10, data.CurRole.diamondnum);

        GameFixture.Run("wait 7");
        Assert.Contains("\"diamondnum\":" + data.CurRole.diamondnum, Server("role/qq/task-claimer"));
        XTask saved = Array.Find(LitJson.JsonMapper.ToObject<XTask[]>(Server("task/addList/" + data.CurRole.roleid)), t => t.taskid == 22);
        Assert.Equal((1, 0), (saved.targetnext, saved.awardtimes));
    }

    // Each row's go button closes the window and opens the feature (a window, or the PlayDog scene's "yongchi"), or refuses.
    [Theory]
    [InlineData(5, 23, 1, "UIShop")]
    [InlineData(22, 23, 1, "UIUpgradeBox")]
    [InlineData(3, 23, 6, "yongchi")]
    [InlineData(11, 23, 5, "家园未开启！")]
    [InlineData(12, 14, 7, "赛场未开启！")]
    public void GoButtonsLeadToTheirFeatureOrRefuse(int task, int step, int doggrade, string opened)
    {
        DataManager data = Lobby();
        string list = data.DicTask[task].type == "mainTask" ? "principal" : "everyday";
        foreach (XTask t in data.DicTask.Values) if (t.taskid != task) t.isfinish = 2; // the task's row comes first
        data.CurRole.step = step;
        data.CurRole.doggrade = doggrade;
        GameFixture.Run("click " + Banner + "Get/Btn_Get", "click " + Task + "Btn/Btn_" + list,
            "click " + Task + (list == "principal" ? "principalDateView" : "TaskView") + "/Viewport/Content/TaskItem(Clone)/Btn/Btn_GoFinish", "wait 1");

        Assert.False(WindowManager._windows.ContainsKey("UITask"));
        Assert.True(WindowManager._windows.ContainsKey(opened) || GameFixture.Run("show").Contains(opened));
    }

    // Daily sign-in from the banner, then from the task row: signed today already, the row pays nothing;
    // signed two days ago, the row signs both days and marks them on the calendar.
    [Fact]
    public void SigningInFromTheBannerAndTheRowAdvancesTheStreakOnceADay()
    {
        DataManager data = Lobby();
        double gold = data.CurRole.goldnum;
        GameFixture.Run("click " + Banner + "Get/mask/Btn_GetTask");
        Assert.Equal(1, data.CurRole.signnum);
        Assert.Equal(gold + 20 * Earnings, data.CurRole.goldnum);

        string row = "click " + Task + "TaskView/Viewport/Content/TaskItem(Clone)/sign/Btn_Sign";
        foreach (XTask t in data.DicTask.Values) t.isfinish = t.taskid == 2 ? 0 : 2; // the sign-in row comes first
        GameFixture.Run("click " + Banner + "Get/Btn_Get", row, "click " + Task + "Btn/Btn_Close");
        Assert.Equal(1, data.CurRole.signnum);
        Assert.Equal(gold + 20 * Earnings, data.CurRole.goldnum);

        DateTime last = DateTime.Now.AddDays(-2);
        int days = last.Month == DateTime.Now.Month ? 2 : 1; // a new month counts one day
        data.CurRole.signdata = last.ToLongDateString();
        data.CurRole.signnum = 3;
        gold = data.CurRole.goldnum;
        GameFixture.Run("click " + Banner + "Get/Btn_Get", row);
        Assert.Equal(3 + days, data.CurRole.signnum);
        Assert.Equal(gold + days * 20 * Earnings, data.CurRole.goldnum);
        Assert.Equal(2, data.DicTask[2].isfinish);
        Transform calendar = HeadlessPlayer.Find(Task + "DateView").transform;
        Assert.True(calendar.GetChild(2 + days).GetChild(0).gameObject.activeSelf);
        Assert.False(calendar.GetChild(3 + days).GetChild(0).gameObject.activeSelf);
    }

    // The streak's branches through the banner: first sign-in, a gap of some days, day 7 (an accessory instead of gold),
    // a gap over six days (counts one).
    [Theory]
    [InlineData(0, 0, 1)]
    [InlineData(3, 2, 2)]
    [InlineData(6, 1, 1)]
    [InlineData(10, 9, 1)]
    public void TheSignInStreakCountsTheDaysSinceTheLastSignIn(int streak, int daysAgo, int days)
    {
        DataManager data = Lobby();
        DateTime last = DateTime.Now.AddDays(-daysAgo);
        if (daysAgo > 0) data.CurRole.signdata = last.ToLongDateString();
        if (last.Month != DateTime.Now.Month) days = 1;
        data.CurRole.signnum = streak;
        double gold = data.CurRole.goldnum;
        int debris = data.DicDebris.Count;
        GameFixture.Run("click " + Banner + "Get/mask/Btn_GetTask");

        Assert.Equal(streak + days, data.CurRole.signnum);
        Assert.Equal(streak + days == 7 ? gold : gold + days * 20 * Earnings, data.CurRole.goldnum);
        if (streak + days == 7) Assert.NotEqual(debris, data.DicDebris.Count);
    }

    // Day 7 grants an accessory of the role's range, 2001 to 2000 + shipinrange, which then grows by one;
    // streak after streak, until the range takes in the last accessory (2033).
    [Fact]
    public void DaySevenGrantsAnAccessoryOfTheRolesRange()
    {
        DataManager data = Lobby();
        for (int range = data.CurRole.shipinrange; range < 33; range = data.CurRole.shipinrange)
        {
            data.CurRole.signnum = 6;
            data.CurRole.signdata = DateTime.Now.AddDays(-1).ToLongDateString();
            data.DicTask[2].isfinish = 0;
            List<int> owned = new List<int>(data.DicDebris.Keys);
            GameFixture.Run("click " + Banner + "Get/Btn_Get", "click " + Task + "Btn/Btn_Close", "click " + Banner + "Get/mask/Btn_GetTask", "click UICanvas/LevelTwo/UIAward/Btn_Affirm");

            int got = Assert.Single(data.DicDebris.Keys, id => !owned.Contains(id));
            Assert.InRange(got, 2001, 2000 + range);
            Assert.Equal(range + 1, data.CurRole.shipinrange);
        }
    }

    // Weekly race chests: race wins make 41 claimable; claiming opens its chest in the strip.
    [Fact]
    public void ClaimingARaceChestOpensIt()
    {
        DataManager data = Lobby();
        data.UpdateBiSaiTask();
        double gold = data.CurRole.goldnum;
        GameFixture.Run("click " + Banner + "Get/Btn_Get", "click " + Task + "Btn/Btn_zhoubisai",
            "click " + Task + "zhoubisai/Viewport/Content/TaskItem(Clone)/Btn/Btn_Get", "wait 1");

        Assert.Equal(2, data.DicTask[41].isfinish);
        Assert.Equal(gold + 100 * Earnings, data.CurRole.goldnum);
        Assert.Equal("openBox", HeadlessPlayer.Find(Task + "baoxiang/Content").transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.NotEqual("openBox", HeadlessPlayer.Find(Task + "baoxiang/Content").transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite?.name);
    }

    // Progress from play: upgrading the dog box makes main task 22 claimable.
    [Fact]
    public void UpgradingTheBoxMakesItsMainTaskClaimable()
    {
        DataManager data = Lobby();
        data.CurRole.goldnum = 1e9;
        data.CurRole.doggrade = 3;
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_upgradeBox", "click UICanvas/LevelOne/UIUpgradeBox/TaskItem/Btn_Get");
        Assert.Equal(1, data.DicTask[22].awardtimes);
    }
}
