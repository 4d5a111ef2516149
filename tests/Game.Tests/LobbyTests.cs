/*
 * Checks the lobby's core loop as a player drives it: the shelf built from saved pets, the box
 * countdown, taps that open boxes, drag merges and swaps, levelling, income, buffs, hints, race
 * returns and offline earnings. Lobby logs in a guest and writes the pets into slots 1 on before
 * the scene loads. Slot, At and Shelf turn slot numbers into drag paths and read the shelf back in
 * slot order. Earnings sums config values so income asserts follow the configuration rather than
 * fixed numbers.
 */
using System.Linq;
using cn.sharesdk.unity3d;
using Xunit;

// The lobby (scene "Game", UIScene1): shelf, boxes, merging, income and the lobby's buttons, as a player drives them.
public class LobbyTests
{
    const string Scene = "UICanvas/UIScene1/", Speed = Scene + "UILobby/bottomPanel/Btn_Speed/";

    // A guest past the new-player guide; the role as saved (pets from slot 1 on, other fields) is set before the lobby loads.
    static DataManager Lobby(System.Action<XRole> role, params int[] pets)
    {
        // doggrade 9 is set first, and the role callback runs last so it can lower it, as several
        // tests do. A pet of 0 leaves that slot empty.
        return GameFixture.Guest(data =>
        {
            data.CurRole.doggrade = 9;
            for (int i = 0; i < pets.Length; i++) data.DicItem[i + 1].cfgid = pets[i];
            role?.Invoke(data.CurRole);
        });
    }

    static DataManager Lobby(params int[] pets)
    {
        return Lobby(null, pets);
    }

    // The shelf slot's drop target, and what lies on it.
    static string Slot(int i)
    {
        // The slot's own drop target, used when dropping onto a slot rather than onto a pet.
        return "Canvas/Shelf/Gezi(Clone)/Gezi" + i + "/" + i;
    }

    static string At(int i)
    {
        // A pet's instance name is its cfgid as text, so the path depends on what currently lies
        // in the slot and must be rebuilt after each move.
        return Slot(i) + "/" + DataManager.instance.dicInsItem[i].name;
    }

    static int[] Shelf(DataManager data)
    {
        // Ordered by pos, so index 0 is slot 1 and an empty slot reads 0.
        return data.DicItem.Values.OrderBy(x => x.pos).Select(x => x.cfgid).ToArray();
    }

    static float Earnings(params int[] pets)
    {
        return pets.Sum(p => ZTConfig.instance.DicItem[p].Earnings);
    }

    [Fact]
    public void EnteringTheLobbyBuildsTheShelfWithTheRolesPetsAndStartsTheTimers()
    {
        // 1.234e17 gold is shown as "12.34万兆". Two of the three slots hold pets, so two gold icons
        // exist, and the shelf shows exactly shelfnum slots.
        DataManager data = Lobby(r => { r.grade = 3; r.goldnum = 1.234e17; }, 1003, 0, 1005);
        string shelf = GameFixture.Run("show Canvas");

        Assert.Contains("Gezi" + data.CurRole.shelfnum, shelf);
        Assert.DoesNotContain("Gezi" + (data.CurRole.shelfnum + 1), shelf);
        Assert.Equal("1003", data.dicInsItem[1].name);
        Assert.Null(data.dicInsItem[2]);
        Assert.Equal("3", data.dicInsItem[3].transform.parent.name);
        Assert.Equal(2, data.dicGold.Count(g => g != null));
        Assert.Contains("PlayerGrade \"3\"", GameFixture.Run("show " + Scene + "HeadCanvas"));

        string time = GameFixture.Run("show " + Speed + "Time");
        GameFixture.Run("wait 3");
        Assert.NotEqual(time, GameFixture.Run("show " + Speed + "Time"));
        // At full mood each tick's earnings are twice the summed config Earnings.
        Assert.Equal(Earnings(1003, 1005) * 2, data.CurRole.earnings);
        Assert.Contains("GoldNum \"" + Transition.instance.ChangeChinese(data.CurRole.goldnum) + "\"", GameFixture.Run("show " + Scene + "HeadCanvas"));
        Assert.Contains("GoldNum \"12.34万兆\"", GameFixture.Run("show " + Scene + "HeadCanvas"));
    }

    [Fact]
    public void ABoxDropsIntoTheEmptySlotTapsSpeedItUpAndAFullShelfStopsTheCountdown()
    {
        DataManager data = Lobby(1002, 1003, 1004, 1005, 1006);
        GameFixture.Run("wait 0.5");
        string before = GameFixture.Run("show " + Speed + "Time");
        GameFixture.Run("click " + Speed + "Btn_Speed");
        // The shown countdown is parsed, and one tap must lower it by exactly 1.
        int left = int.Parse(before.Split('"')[1]);
        Assert.Contains("Time \"" + (left - 1) + "\"", GameFixture.Run("show " + Speed + "Time"));

        GameFixture.Run("wait " + left);
        // After the remaining seconds a box of cfgid 101 to 104 fills slot 6, the only empty one.
        // The full shelf then freezes the countdown at 10 in both shows, even after a tap and 2 s.
        Assert.True(data.DicItem[6].cfgid > 100 && data.DicItem[6].cfgid < 105);
        string full = GameFixture.Run("show " + Speed, "click " + Speed + "Btn_Speed", "wait 2", "show " + Speed);
        Assert.Contains("yimanMask", full);
        Assert.Equal(2, full.Split("Time \"10\"").Length - 1);
        Assert.True(GameControl.Instance.isman);
    }

    [Fact]
    public void TappingABoxTurnsItIntoADogOfTheBoxesGrade()
    {
        // Box grade 3: box 103 opens to 1003, and box 104 opens to 1004 or 1005.
        DataManager data = Lobby(r => r.gradebox = 3, 103, 104);
        GameFixture.Run("click " + At(1), "click " + At(2), "wait 0.5");

        Assert.Equal(1003, data.DicItem[1].cfgid);
        Assert.Contains(data.DicItem[2].cfgid, new[] { 1004, 1005 });
        Assert.Equal(data.DicItem[2].cfgid.ToString(), data.dicInsItem[2].name);
    }

    [Fact]
    public void DroppingADogOnItsTwinMergesThemIntoTheNextGradeWithExperience()
    {
        DataManager data = Lobby(1004, 1004);
        // The dragged dog's slot empties and its gold icon goes, and the target becomes 1005. The
        // 40 experience lands after a second.
        GameFixture.Run("drag " + At(1) + " " + At(2));
        Assert.Equal(new[] { 0, 1005 }, Shelf(data).Take(2));
        Assert.Equal("1005", data.dicInsItem[2].name);
        Assert.True(data.dicGold[1] == null && data.dicGold[2] != null);

        GameFixture.Run("wait 1");
        Assert.Equal(40, data.CurRole.exp);
    }

    [Fact]
    public void ADropSwapsDifferentDogsFillsAnEmptySlotAndOtherwiseSnapsBack()
    {
        // The only empty slot is taken first: the box countdown fills whatever slot is left empty.
        DataManager data = Lobby(1001, 1002, 0, 1050, 1050, 1003);
        GameFixture.Run("drag " + At(1) + " " + Slot(3));
        Assert.Equal(1001, data.DicItem[3].cfgid);
        Assert.NotEqual("1001", data.dicInsItem[1]?.name);

        // Different dogs swap places rather than merge.
        GameFixture.Run("drag " + At(3) + " " + At(2), "wait 1");
        Assert.Equal(new[] { 1001, 1002 }, Shelf(data).Skip(1).Take(2));

        GameFixture.Run("drag " + At(4) + " " + At(5), "wait 1");
        Assert.Equal(new[] { 1050, 1050 }, Shelf(data).Skip(3).Take(2)); // the top grade never merges

        // Dropping on an occupied slot's target or on the header snaps the dog back to slot 2. No
        // merge happened, so exp stays 0.
        GameFixture.Run("drag " + At(2) + " " + Slot(6), "drag " + At(2) + " " + Scene + "HeadCanvas", "wait 1");
        Assert.Equal(new[] { 1001, 1002, 1050, 1050, 1003 }, Shelf(data).Skip(1));
        Assert.Equal("2", data.dicInsItem[2].transform.parent.name);
        Assert.Equal(0, data.CurRole.exp);
    }

    [Fact]
    public void LevellingUpAddsAShelfSlotAndOpensTheNewShelfWindow()
    {
        // 95 plus this merge's experience crosses grade 1, leaving 5 toward grade 2's threshold,
        // and the shelf gains one slot.
        DataManager data = Lobby(r => r.exp = 95, 1001, 1001);
        int slots = data.CurRole.shelfnum;
        GameFixture.Run("drag " + At(1) + " " + At(2), "wait 1");

        Assert.Equal(2, data.CurRole.grade);
        Assert.Equal(slots + 1, data.CurRole.shelfnum);
        Assert.True(data.DicItem.ContainsKey(slots + 1));
        Assert.Contains("Experience value=5/" + ZTConfig.instance.DicExp[2].Exp, GameFixture.Run("show " + Scene + "HeadCanvas"));
        Assert.Contains("Gezi" + (slots + 1), GameFixture.Run("show Canvas"));
        Assert.True(WindowManager._windows.ContainsKey("UIAddCatShelf"));

        // Confirming the new-slot window leaves no window open.
        GameFixture.Run("click UICanvas/UIAddCatShelf/Btn_OK");
        Assert.Empty(WindowManager._windows);
    }

    [Fact]
    public void ANewDogGradeRaisesCharmAddsAnAlbumPriceAndItsWindowShares()
    {
        // Reaching dog grade 5 adds 1005's charm, records its price at DicPrice[5] and opens the
        // new-dog window.
        DataManager data = Lobby(r => r.doggrade = 4, 1004, 1004);
        double charm = data.CurRole.charmvalue;
        ShareSDK.UserId = "sharer";
        GameFixture.Run("drag " + At(1) + " " + At(2));

        Assert.Equal(5, data.CurRole.doggrade);
        Assert.Equal(charm + ZTConfig.instance.DicItem[1005].Charmvalue, data.CurRole.charmvalue);
        Assert.Equal(ZTConfig.instance.DicItem[1005].Price, data.DicPrice[5].price);
        Assert.Contains("txt_itemName \"" + ZTConfig.instance.DicItem[1005].ItemName + "\"", GameFixture.Run("show UICanvas/UIAddCat"));

        // Sharing closes the window, and the ShareSDK handler is cleared.
        GameFixture.Run("click UICanvas/UIAddCat/Btn_Share");
        Assert.False(WindowManager._windows.ContainsKey("UIAddCat"));
        Assert.Null(UnityEngine.Headless.Player.Find("Launcher").GetComponent<ShareSDK>().shareHandler); // the closed window no longer listens
    }

    [Fact]
    public void IncomeEveryThreeSecondsIsHalvedWhenMoodIsLow()
    {
        DataManager data = Lobby(1002, 1006);
        GameFixture.Run("wait 3");
        Assert.Equal(Earnings(1002, 1006) * 2, data.CurRole.earnings);
        Assert.DoesNotContain("Btn_DeBuff", GameFixture.Run("show " + Scene + "BufferCanvas"));

        // Mood 10 halves each tick's earnings to the plain config sum; gold grows by that amount
        // and the debuff button appears.
        data.CurRole.moodvalue = 10;
        double gold = data.CurRole.goldnum;
        GameFixture.Run("wait 3");
        Assert.Equal(Earnings(1002, 1006), data.CurRole.earnings);
        Assert.Equal(gold + Earnings(1002, 1006), data.CurRole.goldnum);
        Assert.Contains("Btn_DeBuff", GameFixture.Run("show " + Scene + "BufferCanvas"));
    }

    [Fact]
    public void AutoMergeMergesPairsAndOpensBoxesForTwoMinutes()
    {
        DataManager data = Lobby(r => r.gradebox = 2, 1003, 1003, 103);
        // The 1003 pair merges into slot 2 as 1004, and box 103 opens under box grade 2 as 1002.
        // The timer starts at two minutes.
        GameFixture.Run("click " + Scene + "BufferCanvas/Btn_hecheng", "wait 1.5");

        Assert.Equal(new[] { 0, 1004, 1002 }, Shelf(data).Take(3));
        Assert.Contains("\"01:59\"", GameFixture.Run("show " + Scene + "BufferCanvas/Btn_hecheng"));
        Assert.Contains("txt_hint \"自动合成中...\"", GameFixture.Run("click " + Scene + "BufferCanvas/Btn_hecheng", "show UICanvas/Hint(Clone)"));
    }

    [Fact]
    public void DoubleGoldShowsX2BadgesForFiveMinutesAndASecondPressHints()
    {
        DataManager data = Lobby(1001, 1002);
        GameFixture.Run("click " + Scene + "BufferCanvas/Btn_DoubleGold", "wait 1");

        // Five minutes is 300 s, so after one second 299 remains. Each tick then adds twice the
        // earnings, and a second press only hints.
        Assert.Equal(299, data.doublegoldtime);
        Assert.True(data.dicGold[1].transform.GetChild(0).GetChild(1).gameObject.activeSelf);
        Assert.Contains("\"04:59\"", GameFixture.Run("show " + Scene + "BufferCanvas/Btn_DoubleGold"));
        double gold = data.CurRole.goldnum;
        GameFixture.Run("wait 3");
        Assert.True(data.CurRole.earnings > 0);
        Assert.Equal(gold + 2 * data.CurRole.earnings, data.CurRole.goldnum, 3);
        Assert.Contains("txt_hint \"双倍金币中...\"", GameFixture.Run("click " + Scene + "BufferCanvas/Btn_DoubleGold", "show UICanvas/Hint(Clone)"));
    }

    [Fact]
    public void AFullShelfWithoutPairsAndEnoughCharmForTheRaceBringHints()
    {
        Lobby(r => r.charmvalue = 1000000, 1001, 1002, 1003, 1004, 1005, 1006);
        string hints = "";
        // Collected over 16 seconds, because each hint is shown only for a while and the two come
        // in turn.
        for (int i = 0; i < 16; i++) hints += GameFixture.Run("wait 1", "show " + Scene + "DogHint(Clone)");

        Assert.Contains("\"狗架已满，快去相册买狗进行合并吧！\"", hints);
        Assert.Contains("\"狗狗现在足以称霸赛场了，快去征战赛场吧！\"", hints);
    }

    [Fact]
    public void TimeAtTheRaceFillsEmptySlotsWithBoxesOnReturn()
    {
        // About 30 s at the race puts box 103 into three of the four empty slots, leaving slot 6
        // empty, and the return resets LiveJIaZitime.
        DataManager data = Lobby(r => r.doggrade = 7, 1001, 1002);
        GameFixture.Run("click " + Scene + "UILobby/bottomPanel/Btn_Race", "wait 30", "click UICanvas/bottomPanel/Btn_return", "wait 2");

        Assert.Equal(new[] { 1001, 1002, 103, 103, 103, 0 }, Shelf(data));
        Assert.Equal(0, data.LiveJIaZitime);
    }

    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 1)]
    public void TheWelcomeBackWindowPaysOfflineEarningsOnceOrTwice(bool untick, int times)
    {
        // Earnings 10 over one hour away gives 1200 in the window. Affirm pays it twice; unticking
        // the ad option and closing pays it once.
        DataManager data = Lobby(r => { r.earnings = 10; r.leavetime = System.DateTime.Now.AddHours(-1).ToString("yyyy-M-d HH:mm:ss"); });
        Assert.Contains("txt_awake \"1200\"", GameFixture.Run("show UICanvas/UIComeBack"));

        double gold = data.CurRole.goldnum;
        if (untick) GameFixture.Run("click UICanvas/UIComeBack/Btn_Guanggao");
        GameFixture.Run("click UICanvas/UIComeBack/Btn_" + (untick ? "close" : "Affirm"));
        Assert.Equal(gold + 1200 * times, data.CurRole.goldnum, 3);
        Assert.False(WindowManager._windows.ContainsKey("UIComeBack"));
    }
}
