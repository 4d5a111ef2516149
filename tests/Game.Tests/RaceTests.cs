/*
 * Plays the race mini-game from the lobby. It covers the grade gate, the race lobby, the challenge
 * window where rivals and skills are dealt and rerolled for diamonds, the race with its skills,
 * and the payout and exit. Lobby and Race set up the role, Start picks a rival and begins, and
 * RunToTheEnd waits until the award window opens. Skills are chosen by writing ids into
 * data.xTime.skill1..3 before the challenge opens. With earnings at 3 a lap is worth 60 gold, or
 * 120 with the gold skill, and the skill tests depend on their waits lining up with the countdown.
 */
using RaceGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The race mini-game (scene "Race") as a role past the guide plays it from the lobby.
public class RaceTests
{
    /// <summary>
    /// Path prefixes ending in a slash for the race's bottom bar, the challenge window and the
    /// award window.
    /// </summary>
    const string Bottom = "UICanvas/bottomPanel/", Challenge = "UICanvas/LevelOne/UIChallenge/", Award = "UICanvas/LevelOne/UIRaceAward/";
    /// <summary>
    /// Skill always clicks the first skill button; a used skill's button is removed, so the same
    /// path then reaches the next one.
    /// </summary>
    const string Skill = "click UICanvas/skill/skill/Viewport/Content/skillItem(Clone)", Hints = "show UICanvas/LevelTwo";

    // In the lobby: past the guide, a grade-7 dog living at home (rzcfgid), 1000 charm, 45 diamonds.
    static DataManager Lobby(int doggrade)
    {
        return GameFixture.Guest(data =>
        {
            // The grade is a parameter so the gate test can start at 6; charm 1000 and diamonds 45
            // are the values later asserts start from.
            data.CurRole.doggrade = doggrade;
            data.CurRole.rzcfgid = 1007;
            data.CurRole.charmvalue = 1000;
            data.CurRole.diamondnum = 45;
        });
    }

    // In the race lobby, earning 3 a second (a lap pays 20 times that).
    static DataManager Race()
    {
        DataManager data = Lobby(7);
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Race", "wait 2");
        // earnings is set after entering the race scene, so lap pay is based on 3 whatever the
        // role had before.
        data.CurRole.earnings = 3;
        return data;
    }

    // Starts a race against rival 1..4 with the dealt skills; returns after the countdown.
    static void Start(int rival)
    {
        // wait 4.1 covers the countdown after Btn_Begin, so the race is running when Start
        // returns.
        GameFixture.Run("click " + Bottom + "Btn_start", "wait 1", "click " + Challenge + "Content/rival" + rival, "click " + Challenge + "Btn_Begin", "wait 4.1");
    }

    static void RunToTheEnd()
    {
        // Waits in one-second steps for the award window and gives up after 90; if it never opens,
        // the callers' asserts fail.
        for (int i = 0; i < 90 && !WindowManager._windows.ContainsKey("UIRaceAward"); i++) GameFixture.Run("wait 1");
    }

    static string Text(string path)
    {
        // Throws if the path is missing or has no Text component, which fails the test at that
        // point.
        return HeadlessPlayer.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void TheRaceOpensForAGradeSevenDog()
    {
        DataManager data = Lobby(6);
        // At grade 6 the race button only shows an unlock hint and creates no UIRace.
        string refused = GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Race", "wait 1", "show UICanvas/Hint(Clone)");
        Assert.Contains("升级至七级狗狗可以解锁", refused);
        Assert.Null(UIRace.Instance);

        data.CurRole.doggrade = 7;
        // At grade 7 the race scene replaces the lobby, UIScene1 is gone and intCanves becomes 3.
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Race", "wait 1");
        Assert.NotNull(UIRace.Instance);
        Assert.Null(HeadlessPlayer.Find("UICanvas/UIScene1"));
        Assert.Equal(3, data.intCanves);
    }

    [Fact]
    public void TheRaceLobbyShowsTheLeadersTheDogAndTheRole()
    {
        DataManager data = Race();
        string screen = GameFixture.Run("show UICanvas");
        // Ranking entries 3 to 5 must appear with their charm and a dog object named doggrade +
        // 1000 plus "(Clone)", so grade 7 looks for "1007(Clone)" since the two ints are added
        // before the string.
        for (int i = 3; i <= 5; i++)
        {
            Assert.Contains("txt_meilizhi \"" + data.DictRanking[i].charmvalue + "\"", screen);
            Assert.NotNull(HeadlessPlayer.Find(data.DictRanking[i].doggrade + 1000 + "(Clone)"));
        }
        // The player's dog stands at birth1, and the header shows the charm 1000 set in Lobby.
        Assert.Equal(UIRace.Instance.birth1.position, HeadlessPlayer.Find("MyDog").transform.position);
        Assert.Equal("1000", Text("UICanvas/HendPanel/CharmValueUI/Num"));
        Assert.Equal("100", Text("UICanvas/HendPanel/AiXinUI/txt_moodNum"));

        GameFixture.Run("click " + Bottom + "Btn_Shop", "click UICanvas/HendPanel/CharmValueUI/Btn_OpenWin", "click UICanvas/HendPanel/AiXinUI/Btn_OpenWin");
        Assert.True(WindowManager._windows.ContainsKey("UIShop") && WindowManager._windows.ContainsKey("UIMeiLi") && WindowManager._windows.ContainsKey("UIXingQing"));
    }

    [Fact]
    public void RivalsAndSkillsAreDealtAndRerolledForDiamonds()
    {
        DataManager data = Race();
        GameFixture.Run("click " + Bottom + "Btn_start", "wait 1");
        UIChallenge challenge = WindowManager.GetInstance().Get<UIChallenge>();
        // The challenge window opens on rival 1 with skill1 already dealt.
        Assert.Same(data.DicRace[1], challenge.xRace);
        Assert.NotEqual(0, data.xTime.skill1);

        // A rival reroll costs 20 diamonds (45 to 25) and deals charm values 395, 1000, 1605 and
        // 2610. It leaves one RaceItem per slot and hides the reroll button.
        GameFixture.Run("click " + Challenge + "Btn_shuaxinDog");
        Assert.Equal(25, data.CurRole.diamondnum);
        Assert.Equal(new[] { 395, 1000, 1605, 2610 }, new[] { data.DicRace[1].charmvalue, data.DicRace[2].charmvalue, data.DicRace[3].charmvalue, data.DicRace[4].charmvalue });
        Assert.Equal("2610", Text(Challenge + "Content/rival4/txt_value"));
        Assert.Single(HeadlessPlayer.Find(Challenge + "Content/rival1").GetComponents<RaceItem>());
        Assert.False(HeadlessPlayer.Find(Challenge + "Btn_shuaxinDog").activeSelf);

        // A skill reroll costs 20: the first click takes 25 to 5, and the second is refused with a
        // hint and costs nothing.
        GameFixture.Run("click " + Challenge + "skill/Btn_shuaxinSkill", "click " + Challenge + "skill/Btn_shuaxinSkill");
        Assert.Equal(5, data.CurRole.diamondnum);
        Assert.Contains("钻石不足，快去商城获取吧!", GameFixture.Run(Hints));

        GameFixture.Run("click UICanvas/LevelTwo/UIHint/Btn_close", "click " + Challenge + "Btn_hint", "click UICanvas/LevelTwo/UIExplain/Btn_close", "click " + Challenge + "Btn_ranking");
        Assert.True(WindowManager._windows.ContainsKey("UIRankings"));

        GameFixture.Run("click UICanvas/LevelTwo/UIRankings/Btn_close", "click " + Challenge + "Btn_Close");
        // At mood 19 the start button opens UIGoPlayDog instead of the challenge.
        data.CurRole.moodvalue = 19;
        GameFixture.Run("click " + Bottom + "Btn_start");
        Assert.True(WindowManager._windows.ContainsKey("UIGoPlayDog"));
        Assert.False(WindowManager._windows.ContainsKey("UIChallenge"));

        GameFixture.Run("click UICanvas/LevelOne/UIGoPlayDog/Btn_close");
        data.CurRole.moodvalue = 100;
        data.hangzangTime = 1; // the dog gets dirty with the window open: mood drops to 10
        // The 1.5-second wait lets hangzangTime run out before Begin is pressed, so Begin sends
        // the player to UIGoPlayDog.
        GameFixture.Run("click " + Bottom + "Btn_start", "wait 1.5", "click " + Challenge + "Btn_Begin");
        Assert.Equal(10, data.CurRole.moodvalue);
        Assert.True(WindowManager._windows.ContainsKey("UIGoPlayDog"));
        Assert.False(WindowManager._windows.ContainsKey("UIChallenge"));
    }

    [Fact]
    public void ARaceRunsFiveLapsAndTheLapsPayGoldTwiceWithTheGoldSkill()
    {
        DataManager data = Race();
        data.xTime.skill1 = 4; // gold x2: no button
        data.xTime.skill2 = 7;
        data.xTime.skill3 = 8;
        double gold = data.CurRole.goldnum;
        // Beginning costs 20 mood (100 to 80), and the countdown flag is still set 1.5 seconds in.
        GameFixture.Run("click " + Bottom + "Btn_start", "wait 1", "click " + Challenge + "Btn_Begin", "wait 1.5");
        Assert.Equal(80, data.CurRole.moodvalue);
        Assert.True(UIRace.Instance.isdaojishi);

        GameFixture.Run("wait 3");
        Assert.Equal("0", Text("UICanvas/ShowQuanshu/txt_times"));
        GameObject rival = UIRace.Instance.opponent;
        RunToTheEnd();

        Assert.Equal("5", Text("UICanvas/ShowQuanshu/txt_times"));
        // Each of the five laps pays 3 × 20 × 2 = 120 with the gold skill, adding 600 to gold, the
        // same figure as awakeNum.
        Assert.Equal(gold + 5 * 120, data.CurRole.goldnum);
        Assert.Equal(5 * 120, UIRace.Instance.awakeNum);
        Assert.True(HeadlessPlayer.Find(Award + "shengli").activeSelf);
        // Unity's overloaded == makes a destroyed object compare equal to null, which is how the
        // rival's removal is seen.
        Assert.True(rival == null); // the beaten rival leaves the track

        gold = data.CurRole.goldnum; // a race with one other skill pays the lap gold once
        // Picking skill2 from the list starts the next race without the gold skill, so five laps
        // pay 5 × 60 = 300.
        GameFixture.Run("click " + Award + "shengli/Btn_close", "click " + Bottom + "Btn_start", "wait 1", "click " + Challenge + "skill/Scroll View/Viewport/Content/skill2", "wait 4.1");
        RunToTheEnd();
        Assert.Equal(gold + 5 * 60, data.CurRole.goldnum);
    }

    [Fact]
    public void ASkillWaitsForTheStartAndForTheLastOneToEnd()
    {
        DataManager data = Race();
        data.xTime.skill1 = 7;
        data.xTime.skill2 = 8;
        data.xTime.skill3 = 9;
        // Two seconds in is still inside the countdown, so the first skill click is refused with
        // 比赛未开始... and all three buttons remain.
        GameFixture.Run("click " + Bottom + "Btn_start", "wait 1", "click " + Challenge + "Btn_Begin", "wait 2");
        Transform buttons = HeadlessPlayer.Find("UICanvas/skill/skill/Viewport/Content").transform;
        Assert.Contains("比赛未开始...", GameFixture.Run(Skill, Hints));
        Assert.Equal(3, buttons.childCount);

        // 2.1 more seconds ends the countdown. The first skill then stops the rival's AIPath, and
        // a second click while it lasts is refused.
        GameFixture.Run("wait 2.1", Skill, "wait 0.1");
        AIPath rival = UIRace.Instance.opponent.GetComponent<AIPath>();
        Assert.False(rival.canMove); // spikes
        Assert.Contains("技能使用中...", GameFixture.Run(Skill, Hints));
        Assert.Equal(2, buttons.childCount);

        // 1.2 seconds later the trip is over, the rival moves again, and the next skill can be
        // used, which disables the rival's Animator.
        GameFixture.Run("wait 1.2");
        Assert.True(rival.canMove);
        Assert.Null(HeadlessPlayer.Find("UICanvas/dici")); // the spike effect ends with the trip
        GameFixture.Run(Skill, "wait 0.1");
        Assert.False(UIRace.Instance.opponent.GetComponent<Animator>().enabled); // stunned
        Assert.Equal(1, buttons.childCount);
    }

    [Fact]
    public void ALossTakesHalfTheLapGoldAndAWinPaysAndGrowsTheRival()
    {
        DataManager data = Race();
        double gold = data.CurRole.goldnum;
        // The race against rival 4 is lost. The loss pays half of awakeNum at once and no jifen;
        // the ad button pays the other half and closes the award window.
        Start(4);
        RunToTheEnd();
        double laps = UIRace.Instance.awakeNum;
        Assert.True(laps > 0);
        Assert.True(HeadlessPlayer.Find(Award + "shibai").activeSelf);
        Assert.Equal(gold + laps / 2, data.CurRole.goldnum);
        Assert.Equal(0, data.CurRole.jifen);

        GameFixture.Run("click " + Award + "shibai/Btn_Guanggao");
        Assert.Equal(gold + laps, data.CurRole.goldnum);
        Assert.False(WindowManager._windows.ContainsKey("UIRaceAward"));

        // The XRace is held before the race to check it is changed in place. A win adds 50
        // diamonds (45 to 95) and one jifen, and it raises rival 2 to charm 120 and xingxiang 1.
        XRace rival = data.DicRace[2];
        Start(2);
        RunToTheEnd();
        Assert.Equal(95, data.CurRole.diamondnum);
        Assert.Equal(1, data.CurRole.jifen);
        Assert.Equal(120, data.DicRace[2].charmvalue);
        Assert.Equal(1, rival.xingxiang);
        Assert.Equal("+50", Text(Award + "shengli/DiaNum"));

        // Continuing closes the award window and reopens the challenge for the next race.
        GameFixture.Run("click " + Award + "shengli/Btn_jixu");
        Assert.False(WindowManager._windows.ContainsKey("UIRaceAward"));
        Assert.True(WindowManager._windows.ContainsKey("UIChallenge"));
    }

    [Fact]
    public void TheRaceIsLeftForTheLobbyOrHomeButNotMidRace()
    {
        DataManager data = Race();
        Start(1);
        // Return is refused with 比赛中... while a race runs, and the race scene stays.
        Assert.Contains("比赛中...", GameFixture.Run("click " + Bottom + "Btn_return", Hints));
        Assert.NotNull(UIRace.Instance);
        RunToTheEnd();

        // After a race, return goes to the lobby with IsGoHome false, while the race's home button
        // later leads to UIScene2.
        GameFixture.Run("click " + Award + "shengli/Btn_close", "click " + Bottom + "Btn_return", "wait 1");
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene1").activeInHierarchy);
        Assert.False(data.IsGoHome);

        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Race", "wait 2", "click " + Bottom + "Btn_homeland", "wait 2");
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene2").activeInHierarchy);
    }
}
