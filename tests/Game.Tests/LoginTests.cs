/*
 * Drives the login screen through the headless player and checks what the start-up chain leaves in
 * DataManager. A guest gets a new role with no account id, a QQ login takes its account id from
 * the user id set on ShareSDK before the click, and an empty user id leaves the login screen in
 * place. Each test restarts with GameFixture.Start and then gives Run a list of commands to play
 * in order: click a path, wait some seconds, or show a subtree. The returning-player test depends
 * on role data outliving Quit and a fresh Start, so the order of its three starts matters.
 */
using System.Linq;
using cn.sharesdk.unity3d;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

public class LoginTests
{
    /// <summary>
    /// Each constant is a whole Run command, a verb followed by the button's scene path, so it can
    /// sit in one Run call beside waits.
    /// </summary>
    const string Guest = "click Logon/LoginButton/TouristBtn", QQ = "click Logon/LoginButton/QQBtn";

    [Fact]
    public void GuestLoginCreatesARoleAndRunsTheStartUpChain()
    {
        GameFixture.Start();
        GameFixture.Run(Guest, "wait 1");

        Assert.True(DataManager.instance.CurRole.roleid > 0);
        Assert.Null(DataManager.instance.CurRole.accountid);
        Assert.True(DataManager.instance.isFirstLogon);
        // An inactive button panel is how the test sees that the game moved past the login screen.
        Assert.False(HeadlessPlayer.Find("Logon/LoginButton").activeSelf);
    }

    [Fact]
    public void QqLoginLoadsTheRoleOfTheUserIdShareSdkAnswers()
    {
        GameFixture.Start();
        // The user id is set before the click, and the assert below expects the same string back
        // as the role's accountid.
        ShareSDK.UserId = "qq-tester";
        GameFixture.Run(QQ, "wait 1");

        Assert.Equal("qq-tester", DataManager.instance.CurRole.accountid);
        Assert.True(DataManager.instance.CurRole.roleid > 0);
        Assert.True(DataManager.instance.isFirstLogon);
    }

    [Fact]
    public void AReturningQqPlayerGetsTheirShelfAndTasksBackAfterAnotherStartQuitOnTheLoginScreen()
    {
        GameFixture.Start();
        ShareSDK.UserId = "qq-returning";
        GameFixture.Run(QQ, "wait 1");
        int roleid = DataManager.instance.CurRole.roleid;
        // Slot 1 is changed to item 1003 in memory before quitting, and the last asserts expect
        // 1003 back after two more starts.
        DataManager.instance.DicItem[1].cfgid = 1003;
        HeadlessPlayer.Quit();

        GameFixture.Start();
        // This start quits on the login screen without logging in, and it must not lose or
        // overwrite the role saved by the first run.
        HeadlessPlayer.Quit();

        GameFixture.Start();
        GameFixture.Run(QQ, "wait 1");
        Assert.Equal(roleid, DataManager.instance.CurRole.roleid);
        Assert.Equal(1003, DataManager.instance.DicItem[1].cfgid);
        Assert.Contains(2, DataManager.instance.DicTask.Keys);
    }

    [Fact]
    public void FailedQqAuthorisationKeepsTheLoginScreen()
    {
        GameFixture.Start();
        // With an empty user id the login goes no further: roleid stays 0, isFirstLogon stays
        // false and the guest button is still shown.
        ShareSDK.UserId = "";
        string screen = GameFixture.Run(QQ, "wait 1", "show Logon");

        Assert.Equal(0, DataManager.instance.CurRole.roleid);
        Assert.False(DataManager.instance.isFirstLogon);
        Assert.Contains("TouristBtn", screen);
    }

    [Fact]
    public void TheChainFillsDataManagerAndTheLobbyShowsTheRole()
    {
        GameFixture.Start();
        GameFixture.Run(Guest, "wait 1");
        DataManager data = DataManager.instance;
        // The shelf keys must be exactly 1..shelfnum, so a shelfnum of 6 needs keys 1 to 6 with
        // none missing or extra; OrderBy makes the check ignore dictionary order.
        Assert.Equal(Enumerable.Range(1, data.CurRole.shelfnum), data.DicItem.Keys.OrderBy(k => k));
        Assert.Equal(new[] { 1, 2, 3, 4 }, data.DicRace.Keys.OrderBy(k => k));
        Assert.True(data.DicTask.Count > 0 && data.DictRanking.Count >= 9 && data.selfRanking.Count == 3 && data.DicShiChange.Count > 0);

        // The loading bar's Text is taken before the nine-second wait, so the 100% check reads
        // that same component once the lobby shows.
        Text bar = Logon.Instance.loadtext;
        string lobby = GameFixture.Run("wait 9", "show UICanvas/UIScene1/HeadCanvas");

        Assert.Equal("100%", bar.text);
        Transition figures = Transition.instance;
        // Gold and diamonds are shown through Transition.ChangeChinese, so the expected text is
        // built with the same call, while grade and nickname appear as raw values.
        Assert.Contains("GoldNum \"" + figures.ChangeChinese(data.CurRole.goldnum) + "\"", lobby);
        Assert.Contains("diamondNum \"" + figures.ChangeChinese(data.CurRole.diamondnum) + "\"", lobby);
        Assert.Contains("PlayerGrade \"" + data.CurRole.grade + "\"", lobby);
        Assert.Contains("txt_nickname \"" + data.CurRole.nickname + "\"", lobby);
    }
}
