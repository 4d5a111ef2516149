/*
 * Checks the profile, rename, rankings, settings and notice windows, reached from the lobby. Lobby
 * logs in through QQ with a fixed user id and sets step to 23. It then waits nine seconds and
 * returns the DataManager singleton, which the tests edit and read. A rename is checked in three
 * places: the role, the texts on screen, and the server's copy fetched over HTTP from
 * HTTPDate.BaseUrl. Open windows are checked through the keys of WindowManager._windows.
 */
using System.Net.Http;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// Profile and rename (JOBS.md C17), rankings, settings and notice (section G).
public class ProfileTests
{
    /// <summary>
    /// Each constant is a scene path prefix ending in a slash, so a child name can be appended
    /// directly.
    /// </summary>
    const string Head = "UICanvas/UIScene1/HeadCanvas/HeadPanel/";
    const string Info = "UICanvas/LevelOne/UIPlayerInfor/", Amend = "UICanvas/LevelOne/UIAmendNickName/";
    const string Menu = "UICanvas/UIScene1/UILobby/Menu/";

    // A QQ player in the lobby past the new-player guide (QQ, so the server's copy can be read back).
    static DataManager Lobby()
    {
        GameFixture.Start();
        cn.sharesdk.unity3d.ShareSDK.UserId = "profile-tester";
        GameFixture.Run("click Logon/LoginButton/QQBtn", "wait 1");
        // step is written after the login has loaded the role, so it overrides the loaded value;
        // the wait that follows lets the lobby finish loading.
        DataManager.instance.CurRole.step = 23;
        GameFixture.Run("wait 9");
        return DataManager.instance;
    }

    [Fact]
    public void TheProfileShowsTheRoleAndARenameReachesTheHeaderAndTheServer()
    {
        DataManager data = Lobby();
        // Diamonds and charm are set to values that can be matched as literals, while grade, mood
        // and rank are read back from data.
        data.CurRole.diamondnum = 120;
        data.CurRole.charmvalue = 33;
        string shown = GameFixture.Run("click " + Head + "Btn_HeadInfor", "show " + Info);
        Assert.Contains("txt_Grade \"L" + data.CurRole.grade + "\"", shown);
        Assert.Contains("txt_diamondNum \"120\"", shown);
        Assert.Contains("txt_meili \"33\"", shown);
        Assert.Contains("txt_xinqing \"" + data.CurRole.moodvalue + "\"", shown);
        // selfRanking[0] is the rank the profile shows, and it also appears on the first rankings
        // tab.
        Assert.Contains("txt_Rabking \"第" + data.selfRanking[0] + "名\"", shown);

        // The type command fills the NickName input. After confirming, both the header button and
        // the profile name are shown, to see that each took the new name.
        shown = GameFixture.Run("click " + Info + "Btn_NickName", "type " + Amend + "NickName 旺财", "click " + Amend + "Btn_Affirm",
            "show " + Head + "Btn_HeadInfor", "show " + Info + "txt_NickName");
        Assert.Equal("旺财", data.CurRole.nickname);
        Assert.False(WindowManager._windows.ContainsKey("UIAmendNickName"));
        Assert.Contains("txt_nickname \"旺财\"", shown);
        Assert.Contains("txt_NickName \"旺财\"", shown);

        // Seven seconds are given for the rename to reach the server. The role is then fetched by
        // its QQ id and parsed with LitJson into an XRole.
        GameFixture.Run("wait 7");
        Assert.Equal("旺财", LitJson.JsonMapper.ToObject<XRole>(new HttpClient().GetStringAsync(HTTPDate.BaseUrl + "role/qq/profile-tester").Result).nickname);
    }

    // An empty, too long, spaced or filtered name is refused and the window stays open.
    [Theory]
    [InlineData("")]
    [InlineData("七个字的名字啊")]
    [InlineData("a b")]
    [InlineData("小马")]
    public void ARenameIsRefusedForABadName(string name)
    {
        DataManager data = Lobby();
        string before = data.CurRole.nickname;
        // Every case goes through the same steps: all four names must show the same hint, leave
        // the nickname unchanged and keep the rename window open.
        string shown = GameFixture.Run("click " + Head + "Btn_HeadInfor", "click " + Info + "Btn_NickName", "type " + Amend + "NickName " + name,
            "click " + Amend + "Btn_Affirm", "show " + Amend + "txt_explain");
        Assert.Contains("\"请输入6字符以内的合规昵称！\"", shown);
        Assert.Equal(before, data.CurRole.nickname);
        Assert.True(WindowManager._windows.ContainsKey("UIAmendNickName"));
    }

    // Rankings from the side menu: the top three of each tab from the server's rows and the own rank; a viewed tab's red dot clears.
    [Fact]
    public void RankingsShowTheTopThreeOfEachTabAndClearTheirRedDots()
    {
        DataManager data = Lobby();
        // All three red-dot flags are set, so each tab can be seen to clear only its own flag.
        data.iszuanshi = data.ismeili = data.isjifen = true;
        string r = "UICanvas/LevelOne/UIRankings/";
        string shown = GameFixture.Run("click " + Menu + "Btn_muen", "click " + Menu + "menu/Btn_ranking", "show " + r);
        Assert.Contains("\"Ahu\"", shown);
        Assert.Contains("\"第" + data.selfRanking[0] + "名\"", shown);

        // Viewing the charm tab clears ismeili and leaves isjifen set.
        shown = GameFixture.Run("click " + r + "Btn/Btn_MeiLiZhi", "show " + r);
        Assert.Contains("\"Dudu\"", shown);
        Assert.Contains("\"第" + data.selfRanking[1] + "名\"", shown);
        Assert.False(data.ismeili);
        Assert.True(data.isjifen);

        // Once the last two tabs are viewed, no flag is left, and the child at index 2 of the
        // menu's ranking button is expected to be hidden.
        shown = GameFixture.Run("click " + r + "Btn/Btn_JIfen", "click " + r + "Btn/Btn_ZuanShi", "show " + Menu);
        Assert.False(data.iszuanshi || data.isjifen);
        Assert.False(HeadlessPlayer.Find(Menu + "menu/Btn_ranking").transform.GetChild(2).gameObject.activeSelf);
        GameFixture.Run("click " + r + "Btn_close");
        Assert.False(WindowManager._windows.ContainsKey("UIRankings"));
    }

    // Settings: the music switch stops and restarts the music, the sound switch silences the effects.
    [Fact]
    public void SettingsSwitchMusicAndSound()
    {
        DataManager data = Lobby();
        AudioController audio = AudioController.Instance;
        // The switch is checked against its starting value, so the test holds whether music starts
        // on or off.
        bool music = data.CurRole.isplaymusic;
        string set = "UICanvas/LevelOne/UISet/";
        GameFixture.Run("click " + Menu + "Btn_muen", "click " + Menu + "menu/Btn_set", "click " + set + "Btn_bgMusic");
        Assert.Equal(!music, data.CurRole.isplaymusic);
        Assert.Equal(!music, audio.isBGMPlaying);
        // After a one-second wait, the second press restores both the setting and the playback.
        GameFixture.Run("wait 1", "click " + set + "Btn_bgMusic");
        Assert.Equal(music, data.CurRole.isplaymusic);
        Assert.Equal(music, audio.isBGMPlaying);

        data.CurRole.issoundeffect = true;
        GameFixture.Run("click " + set + "Btn_SoundMusic");
        Assert.False(data.CurRole.issoundeffect);
        // audio.sound is cleared before the close click so that any effect played by the click
        // would show up; with effects off it stays null.
        audio.sound = null;
        GameFixture.Run("click " + set + "Btn_close");
        Assert.Null(audio.sound);
        Assert.False(WindowManager._windows.ContainsKey("UISet"));
    }

    [Fact]
    public void TheNoticeBoardOpensAndCloses()
    {
        Lobby();
        // The side menu must be opened first, because the notice button sits under Menu/menu.
        GameFixture.Run("click " + Menu + "Btn_muen", "click " + Menu + "menu/Btn_notice");
        Assert.True(WindowManager._windows.ContainsKey("UINotice"));
        GameFixture.Run("click UICanvas/LevelOne/UINotice/Btn_close");
        Assert.False(WindowManager._windows.ContainsKey("UINotice"));
    }
}
