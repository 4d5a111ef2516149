/*
 * Covers the lobby's timed and button-driven extras: balloon and box rain, slot-machine and
 * accessory boxes, side menu, health window, dog-box upgrades, the server save, the daily reset
 * and the red dots. Each test logs in a guest through GameFixture.Guest, usually changing loaded
 * data in the callback. It then drives the UI with click, wait and show commands and checks
 * DataManager fields, open windows and object activity. PathOf and SlotOf locate boxes spawned at
 * run time. Upgrade repeats the box-upgrade flow with given role values, and Post reads saved data
 * back from the game server over HTTP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The lobby's extras (issue 7, C13-C22): balloon and box rain, slot machine, accessory box, menu, health, box upgrade,
// the server save, the daily reset and the red dots.
public class LobbyMoreTests
{
    const string Lobby1 = "UICanvas/UIScene1/", Rain = "UICanvas/LevelOne/UIxiangziyu/", Box = "UICanvas/LevelOne/UIUpgradeBox/";

    // A guest in the lobby past the new-player guide; before lets a test change what the login loaded.
    static DataManager Lobby(Action<DataManager> before = null)
    {
        return GameFixture.Guest(before);
    }

    static GameObject Find(string path)
    {
        return HeadlessPlayer.Find(path);
    }

    /// <summary>
    /// Spawned objects have no fixed path, so the full path is built by walking up the parents,
    /// e.g. root/.../parent/name, which click commands accept.
    /// </summary>
    static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // The slot a box of this kind fell into.
    static int SlotOf(DataManager data, int cfgid)
    {
        // First throws if no slot holds this cfgid, so a box that has not fallen yet fails the
        // test here.
        return data.DicItem.First(kv => kv.Value.cfgid == cfgid).Key;
    }

    [Fact]
    public void TheBalloonStartsABoxRainFreeTenTimesADayOrFor200Diamonds()
    {
        DataManager data = Lobby(d => d.CurRole.grade = 4);
        // The balloon appears after about three seconds. Tapping it sets its cooldown to 300.
        GameFixture.Run("wait 3.1", "click reqiqiu(Clone)");
        Assert.Equal(300, data.reqiqiuTime);

        // At 9 used this press is the tenth free rain. The counter reaches 10, the window closes,
        // the countdown shows, and at least three boxes (cfgid 1 to 999) land on the shelf.
        data.xDayUpdate.xiangziyutimes = 9;
        GameFixture.Run("click " + Rain + "Btn_kaiqi", "wait 3");
        Assert.Equal(10, data.xDayUpdate.xiangziyutimes);
        Assert.Null(WindowManager.GetInstance().Get<UIxiangziyu>());
        Assert.True(Find(Lobby1 + "CountDown").activeSelf);
        Assert.True(data.DicItem.Values.Count(i => i.cfgid > 0 && i.cfgid < 1000) >= 3);

        // The balloon again: the free rain is used up and diamonds are short, then 200 diamonds pay.
        data.reqiqiuTime = 0;
        // The cooldown is cleared so the balloon comes back; the free button now hits the daily
        // limit.
        GameFixture.Run("wait 3.1", "click reqiqiu(Clone)", "click " + Rain + "Btn_kaiqi");
        Assert.Contains("今日次数已达上限！", GameFixture.Run("show UICanvas/LevelTwo/UIHint"));
        GameFixture.Run("click " + Rain + "Btn_Diakaiqi");
        Assert.Contains("钻石不足，去试试免费的吧！", GameFixture.Run("show UICanvas/LevelTwo/UIHint"));
        // With 0 diamonds the paid button is refused. With exactly 200 it pays, leaving 0, and
        // closes the window.
        data.CurRole.diamondnum = 200;
        GameFixture.Run("click " + Rain + "Btn_Diakaiqi");
        Assert.Equal(0, data.CurRole.diamondnum);
        Assert.Equal(26, data.xiangziyuTime);
        Assert.Null(WindowManager.GetInstance().Get<UIxiangziyu>());
    }

    [Fact]
    public void ABalloonTappedLateComesBackForTwentySeconds()
    {
        DataManager data = Lobby(d => d.CurRole.grade = 4);
        // The wait outlasts the first balloon, and clearing reqiqiuTime lets the next one appear
        // within the following 17 s.
        GameFixture.Run("wait 20"); // the first balloon is gone
        data.reqiqiuTime = 0;
        GameFixture.Run("wait 17"); // the next shows within 3 s and has a few seconds left
        GameObject balloon = Find("reqiqiu(Clone)");
        // Closing the rain window hides the balloon. Clearing the cooldown again brings the same
        // object back within 13 s.
        GameFixture.Run("click reqiqiu(Clone)", "click " + Rain + "Btn_close");
        Assert.False(balloon.activeSelf);
        data.reqiqiuTime = 0;
        GameFixture.Run("wait 13");
        Assert.True(balloon.activeSelf);
    }

    [Fact]
    public void TheSlotMachineBoxGivesItsPrizeAndTheAdRaisesItOneGrade()
    {
        DataManager data = Lobby(d => d.CurRole.doggrade = 5);
        // Waits for the box countdown to drop a box of cfgid 101 before looking up its slot.
        GameFixture.Run("wait 12");
        int pos = SlotOf(data, 101);
        GameFixture.Run("click " + PathOf(data.dicInsItem[pos]), "wait 4");
        UILuckyDraw draw = WindowManager.GetInstance().Get<UILuckyDraw>();
        int prize = draw._Arrcfgid[0];
        // With doggrade 5 the prize is 1002 or 1003. Its name shows grade prize % 1000, e.g. 1003
        // gives "3级狗狗".
        Assert.InRange(prize, 1002, 1003);
        Assert.Contains("txt_ItemName \"" + prize % 1000 + "级狗狗\"", GameFixture.Run("show UICanvas/UILuckyDraw"));

        // The first press may only load an ad; the one that plays grants the prize one grade up.
        GameFixture.Run("click UICanvas/UILuckyDraw/Btn_ShengJi", "click UICanvas/UILuckyDraw/Btn_ShengJi");
        Assert.Equal(prize + 1, data.DicItem[pos].cfgid);
        Assert.Null(WindowManager.GetInstance().Get<UILuckyDraw>());
    }

    [Fact]
    public void TheAccessoryBoxGivesFragmentsAndEmptiesItsSlot()
    {
        // CreateBox places a box of cfgid 102, which SlotOf then finds.
        DataManager data = Lobby(d => d.laohujiTime = 120);
        PureSingleton<DisposeAction>.instance.CreateBox(-1, false, true); // as the box rain drops one
        int pos = SlotOf(data, 102);
        GameFixture.Run("click " + PathOf(data.dicInsItem[pos]));

        // Opening it clears both the slot's data and its instance, and adds fragments totalling 2.
        Assert.Equal(0, data.DicItem[pos].cfgid);
        Assert.Null(data.dicInsItem[pos]);
        Assert.Equal(2, data.DicDebris.Values.Sum(d => d.debrisnum));
        Assert.NotNull(WindowManager.GetInstance().Get<UIShopAward>());
    }

    [Fact]
    public void TheSideMenuOpensAndClosesWithItsWindows()
    {
        Lobby();
        GameObject shade = Find(Lobby1 + "UILobby/shade");
        // The menu button opens the menu with its shade, and Btn_set opens the settings window
        // over it.
        GameFixture.Run("click " + Lobby1 + "UILobby/Menu/Btn_muen", "click " + Lobby1 + "UILobby/Menu/menu/Btn_set");
        Assert.True(shade.activeSelf);
        Assert.NotNull(WindowManager.GetInstance().Get<UISet>());

        // Pressing the menu button again closes both the shade and the settings window; the shade
        // tap below closes the menu on its own.
        GameFixture.Run("click " + Lobby1 + "UILobby/Menu/Btn_muen");
        Assert.False(shade.activeSelf);
        Assert.Null(WindowManager.GetInstance().Get<UISet>());

        GameFixture.Run("click " + Lobby1 + "UILobby/Menu/Btn_muen", "click " + Lobby1 + "UILobby/shade");
        Assert.False(shade.activeSelf);
        Assert.False(MonoSingletion<UIButten>.Instance.isOpen);
    }

    [Fact]
    public void AnUnhappyDogsHealthWindowLeadsToTheCanteen()
    {
        DataManager data = Lobby(d => d.CurRole.moodvalue = 10);
        // Mood 10 shows the debuff button after about three seconds. The canteen button then
        // switches to the play scene, where PlayIndex and intCanves both become 4.
        GameFixture.Run("wait 3.1", "click " + Lobby1 + "BufferCanvas/Btn_DeBuff");
        Assert.NotNull(WindowManager.GetInstance().Get<UIJianKang>());

        GameFixture.Run("click UICanvas/LevelOne/UIJianKang/Btn_chiyao", "wait 5");
        Assert.Equal(4, data.PlayIndex);
        Assert.Equal(4, data.intCanves);
        Assert.NotNull(HeadlessPlayer.Roots.Find(r => r.GetComponent<PlayDogManger>() != null));
    }

    [Fact]
    public void UpgradingTheDogBoxSpendsGoldAndShowsTheNewBox()
    {
        // Upgrading box 1 to 2 leaves 200 of 2000 gold, so it cost 1800. The window then shows the
        // next step, box 3 for 3200.
        DataManager data = Lobby(d => { d.CurRole.doggrade = 3; d.CurRole.goldnum = 2000; });
        GameFixture.Run("click " + Lobby1 + "UILobby/bottomPanel/Btn_upgradeBox", "click " + Box + "TaskItem/Btn_Get");

        Assert.Equal(2, data.CurRole.gradebox);
        Assert.Equal(200, data.CurRole.goldnum);
        Assert.Contains("txt_hint \"2级狗箱\"", GameFixture.Run("show UICanvas/LevelTwo/UIUpgradeBoxHint"));
        string window = GameFixture.Run("show " + Box + "TaskItem");
        Assert.Contains("txt_condition \"需金币3200\"", window);
        Assert.Contains("txt_grade \"3级狗箱\"", window);
    }

    // Sets the role, opens the box window and presses upgrade (presses times); returns the toasts and hints shown.
    static string Upgrade(DataManager data, int box, int dog, double gold, int presses = 1)
    {
        // Values are set on the live role and the window is reopened on each call, so it reads
        // them fresh. Closing it at the end lets the next call start clean.
        data.CurRole.gradebox = box;
        data.CurRole.doggrade = dog;
        data.CurRole.goldnum = gold;
        GameFixture.Run("click " + Lobby1 + "UILobby/bottomPanel/Btn_upgradeBox");
        for (int i = 0; i < presses; i++) GameFixture.Run("click " + Box + "TaskItem/Btn_Get");
        // Showing the whole LevelTwo layer collects whatever toasts and hints the presses raised.
        string shown = GameFixture.Run("show UICanvas/LevelTwo");
        GameFixture.Run("click " + Box + "Btn_close");
        return shown;
    }

    [Fact]
    public void TheBoxUpgradeRuleNeedsABetterDogThenGoldAndStopsAt18()
    {
        DataManager data = Lobby(d => d.CurRole.isupgradebox = true);
        // Up to box 4 a dog one grade above the box is enough (box 4 does not ask for DicUpgrade[5]'s dog 7).
        Assert.Contains("\"请升级狗狗\"", Upgrade(data, 1, 1, 1e9));
        Assert.Contains("\"需金币" + Transition.instance.ChangeChinese(10000) + "\"", Upgrade(data, 4, 5, 9999));
        Assert.Equal(4, data.CurRole.gradebox);
        Assert.Equal(9999, data.CurRole.goldnum);
        // Above box 4 the dog must reach the next box's GradeBox.
        Assert.Contains("\"解锁8级狗\"", Upgrade(data, 5, 7, 1e9));
        Assert.Equal(5, data.CurRole.gradebox);
        Assert.Contains("\"6级狗箱\"", Upgrade(data, 5, 8, 19000));
        Assert.Equal(6, data.CurRole.gradebox);
        Assert.Equal(0, data.CurRole.goldnum);
        Assert.Contains("\"已满级\"", Upgrade(data, 18, 50, 1e12));
        Assert.Equal(18, data.CurRole.gradebox);
        // Box 17 to 18 is paid once; a second press in the same window is refused.
        Assert.Contains("\"已满级\"", Upgrade(data, 17, 50, 3e7, 2));
        Assert.Equal(18, data.CurRole.gradebox);
        Assert.Equal(8e6, data.CurRole.goldnum);
    }

    [Fact]
    public void TheShelfIsSavedToTheServerEverySixSeconds()
    {
        DataManager data = Lobby();
        // About twelve seconds lets a 101 box fall and a save be sent. The server's copy must hold
        // 101 at that same slot.
        GameFixture.Run("wait 12"); // a box falls, then a save goes out
        int pos = SlotOf(data, 101);
        List<XItem> saved = JsonMapper.ToObject<List<XItem>>(Post("item/get/" + data.CurRole.roleid));
        Assert.Equal(101, saved.Single(i => i.pos == pos).cfgid);
    }

    static string Post(string path)
    {
        // Blocks on .Result with an empty body; the reply is the saved item list as JSON.
        using (HttpClient client = new HttpClient())
            return client.PostAsync(HTTPDate.BaseUrl + path, new StringContent("")).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void ANewDayBringsBackTheFreeBoxRains()
    {
        DataManager data = Lobby();
        data.xDayUpdate.xiangziyutimes = 10;
        data.DicTask[3].isfinish = 1;
        // Seven seconds with today's date leaves the used rains and finished task as they were.
        GameFixture.Run("wait 7");
        Assert.Equal(10, data.xDayUpdate.xiangziyutimes);

        // Midnight passes: the server's day and the last login become yesterday's.
        FieldInfo server = typeof(GameFixture).GetField("server", BindingFlags.NonPublic | BindingFlags.Static);
        // Reflection reaches the fixture's private server and its per-role key store, so the
        // stored day fields can be set back by one day.
        var roles = (Dictionary<int, Dictionary<string, JsonNode>>)typeof(GameServer).GetField("roles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server.GetValue(null));
        DateTime yesterday = DateTime.Now.AddDays(-1);
        roles[data.CurRole.roleid]["dayUpdate.day"] = roles[data.CurRole.roleid]["task.day"] = yesterday.ToString("yyyy-MM-dd");
        // The login time is also moved to yesterday, in the same format the role uses. The next
        // periodic check within 61 s then resets both counters to 0.
        data.xTime.logintime = yesterday.ToString("yyyy-M-d HH:mm:ss");
        GameFixture.Run("wait 61");
        Assert.Equal(0, data.xDayUpdate.xiangziyutimes);
        Assert.Equal(0, data.DicTask[3].isfinish);
    }

    [Fact]
    public void ATopThreeRankAndClaimableTasksLightTheRedDots()
    {
        string menu = Lobby1 + "UILobby/Menu/Btn_muen", ranking = Lobby1 + "UILobby/Menu/menu/Btn_ranking";
        // A plain login first: with no rank and nothing claimable, both dots stay off.
        Lobby();
        Assert.False(Find(menu).transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Find(ranking).transform.GetChild(2).gameObject.activeSelf);

        // selfRanking[0] = 2 counts as top three and sets iszuanshi, while awardtimes 2 on task 21
        // adds two claimable rewards. Together with the sign-in that makes the count 3.
        DataManager data = Lobby(d => { d.selfRanking[0] = 2; d.DicTask[21].awardtimes = 2; });
        Assert.True(data.iszuanshi);
        Assert.True(Find(menu).transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Find(ranking).transform.GetChild(2).gameObject.activeSelf);
        // The sign-in and two main-task rewards.
        Assert.Equal("3", Find(Lobby1 + "hint/taskSortNote/TaskSort(Clone)/Get/Btn_Get/txt_taskNum").GetComponent<Text>().text);
        Assert.True(Find(Lobby1 + "BufferCanvas/Btn_task/red").activeSelf);
    }
}
