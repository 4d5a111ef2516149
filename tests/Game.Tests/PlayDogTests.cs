/*
 * Plays the dog-care scene for a guest. Enter sets up the role, walks from the lobby to the home,
 * opens the mood window and picks a building. The tests then click care items and read mood, item
 * counts, timers and open windows. Item paths are prefixes that end in "item", so Toys +
 * "2/Btn_item" presses the second toy. Items are keyed by cfgid in DicDebris, and each use takes
 * one away. Timers are tested by setting the DataManager fields to a couple of seconds and
 * waiting, so results depend on the real-time waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The dog-care scene "PlayDog": entered from the home's mood window, its buildings, care items and mood.
public class PlayDogTests
{
    /// <summary>
    /// Head and Window are path prefixes ending in a slash; Right is a complete click command on
    /// the scene's right arrow.
    /// </summary>
    const string Head = "UICanvas/UIScene/HomeHeadPanelCanvas/HeadPanel/", Window = "UICanvas/LevelOne/", Right = "click UICanvas/UIScene/move/right";
    /// <summary>
    /// Each item constant ends at "item", so the caller appends the slot number and the button
    /// name.
    /// </summary>
    const string Toys = "click " + Window + "UIProPlayDog/pro1/Viewport/Content/item", Bath = "click " + Window + "UIPlayDog/Muyu/Viewport/Content/item";
    const string Pills = "click " + Window + "UIPlayDog/YaoPin/Viewport/Content/item", Food = "click " + Window + "UIPlayDog/Food/Viewport/Content/item";

    // A guest past the guide with a dog living at home, the mood and one of each item given, gone from the home's
    // mood window to a building (Btn_dougou playground, Btn_shiwu/Btn_yaopin canteen, Btn_qingjie pool).
    static DataManager Enter(string button, int mood, params int[] items)
    {
        // A repeated id in items adds one per occurrence: passing 3002 twice leaves num 2 for a
        // role that had none, and an existing entry is added to rather than replaced.
        DataManager data = GameFixture.Guest(d =>
        {
            d.CurRole.doggrade = 6;
            d.CurRole.rzcfgid = 1006;
            d.CurRole.moodvalue = mood;
            foreach (int id in items)
                if (d.DicDebris.ContainsKey(id)) d.DicDebris[id].num++;
                else d.DicDebris[id] = new XDebris { cfgid = id, num = 1 };
        });
        // The mood window is opened from the home's header under UIScene2, and the final wait lets
        // the chosen building load before the caller clicks.
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_homeland", "wait 1",
            "click UICanvas/UIScene2/HomeHeadPanelCanvas/HeadPanel/HomeHeartUI/Btn_openWin", "click " + Window + "UIXingQing/" + button, "wait 1");
        return data;
    }

    static string Text(string path)
    {
        // Throws if the path is missing or has no Text component, which fails the test at that
        // point.
        return HeadlessPlayer.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void BuildingsSwitchByButtonsAndSwipeButNotDuringAnAnimationAndCloseGoesHome()
    {
        Enter("Btn_qingjie", 60, 3021);
        Assert.Equal("泳池", Text("UICanvas/UIScene/move/txt_name"));

        // While the bath animation plays, the hint 互动中... is shown and the right arrow is ignored,
        // so the building name still reads the pool.
        GameFixture.Run(Bath + "1/Btn_item", Right);
        Assert.Contains("\"互动中...\"", GameFixture.Run("show UICanvas/LevelTwo"));
        Assert.Equal("泳池", Text("UICanvas/UIScene/move/txt_name"));

        // After six seconds the animation is over, and the same arrow now moves on to the canteen.
        GameFixture.Run("wait 6", Right);
        Assert.Equal("食堂", Text("UICanvas/UIScene/move/txt_name"));
        GameFixture.Run("drag UICanvas/UIScene/move/right UICanvas/UIScene/move/left"); // a leftward swipe: the next building
        Assert.Equal("游乐场", Text("UICanvas/UIScene/move/txt_name"));
        // Each building owns its window: reaching the playground opens UIProPlayDog and closes
        // UIPlayDog, and stepping back reverses this.
        Assert.True(WindowManager._windows.ContainsKey("UIProPlayDog"));
        Assert.False(WindowManager._windows.ContainsKey("UIPlayDog"));
        GameFixture.Run("click UICanvas/UIScene/move/left");
        Assert.Equal("食堂", Text("UICanvas/UIScene/move/txt_name"));
        Assert.True(WindowManager._windows.ContainsKey("UIPlayDog"));

        // Closing from the head panel returns to the home scene, UIScene2, and the lobby scene
        // stays inactive.
        GameFixture.Run("click " + Head + "Btn_CloseWin", "wait 2");
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene2").activeInHierarchy);
        Assert.False(HeadlessPlayer.Find("UICanvas/UIScene1").activeInHierarchy);
    }

    [Fact]
    public void AToyRaisesMoodByItsEarningsAndUsesOne()
    {
        // Two 3002 toys start the count at 2; one use takes mood from 60 to 70 and the count to 1,
        // and both the list and the header show the new values.
        DataManager data = Enter("Btn_dougou", 60, 3002, 3002);
        GameFixture.Run(Toys + "2/Btn_item", "wait 3");

        Assert.Equal(70, data.CurRole.moodvalue);
        Assert.Equal(1, data.DicDebris[3002].num);
        Assert.Equal("x1", Text(Window + "UIProPlayDog/pro1/Viewport/Content/item2/txt_num"));
        Assert.Equal("70", Text(Head + "HomeHeartUI/moodNum"));
    }

    [Fact]
    public void ABathSetsTheCleanTimer()
    {
        DataManager data = Enter("Btn_qingjie", 60, 3022);
        GameFixture.Run(Bath + "2/Btn_item");

        // The clean timer should be set to 28800 seconds, which is eight hours; the range allows
        // up to ten seconds of countdown before the read.
        Assert.InRange(data.xTime.qingjiezhitime, 28790, 28800);
        Assert.True(data.CleanState);
        Assert.Equal(0, data.DicDebris[3022].num);
    }

    [Fact]
    public void MedicineFruitAndBeefLiftMoodTo60And80And100AndAreRefusedWhenItIsHighEnough()
    {
        // Two each of 3031 and 3032 are given so that a refused second use can be seen to leave
        // one behind.
        DataManager data = Enter("Btn_yaopin", 30, 3031, 3031, 3032, 3032, 3033);
        Assert.Equal(1, HeadlessPlayer.Find(Window + "UIPlayDog/YaoPin").GetComponent<CanvasGroup>().alpha); // the medicine page, not the food page
        // Slot 1 takes mood from 30 to 60, and slot 2 takes it from 60 to 80; the five-second
        // waits let each use finish before the next click.
        GameFixture.Run(Pills + "1/Btn_item", "wait 5");
        Assert.Equal(60, data.CurRole.moodvalue);
        GameFixture.Run(Pills + "2/Btn_item", "wait 5");
        Assert.Equal(80, data.CurRole.moodvalue);

        // At mood 80 the slot-2 item is refused with a hint, and 3032 stays at 1.
        GameFixture.Run(Pills + "2/Btn_item");
        Assert.Contains("\"狗狗状态很好...\"", GameFixture.Run("show UICanvas"));
        Assert.Equal(1, data.DicDebris[3032].num);

        // The two-second wait lets the hint clear. Slot 3 then lifts mood to 100, after which even
        // the slot-1 medicine is refused.
        GameFixture.Run("wait 2", Pills + "3/Btn_item", "wait 5");
        Assert.Equal(100, data.CurRole.moodvalue);
        GameFixture.Run(Pills + "1/Btn_item");
        Assert.Contains("\"狗狗状态很好...\"", GameFixture.Run("show UICanvas"));
        Assert.Equal(1, data.DicDebris[3031].num);
    }

    [Fact]
    public void FeedingSetsTheHungerTimer()
    {
        DataManager data = Enter("Btn_shiwu", 60, 3042);
        // Hunger is switched on by hand so the feed can be seen to switch it off.
        data.JiEState = true;
        GameFixture.Run(Food + "2/Btn_item");

        // 64800 seconds is eighteen hours; the range allows ten seconds of countdown.
        Assert.InRange(data.xTime.jiezhitime, 64790, 64800);
        Assert.False(data.JiEState);
        Assert.Equal(0, data.DicDebris[3042].num);
    }

    [Fact]
    public void UnderMood20ToysBathAndFoodAreRefused()
    {
        // Mood 10 is below 20. One toy, one bath item and one food item are given, so the final
        // checks can show that none of them was used.
        DataManager data = Enter("Btn_dougou", 10, 3001, 3021, 3041);
        string refused = "\"抑郁状态，服用药品治疗\"";
        GameFixture.Run(Toys + "1/Btn_item");
        Assert.Contains(refused, GameFixture.Run("show UICanvas"));

        // Each move to the next building waits for the hint to clear and for the building to load
        // before the item is clicked.
        GameFixture.Run("wait 2", Right, "wait 1", Bath + "1/Btn_item");
        Assert.Contains(refused, GameFixture.Run("show UICanvas"));
        GameFixture.Run("wait 2", Right, "wait 1", Food + "1/Btn_item");
        Assert.Contains(refused, GameFixture.Run("show UICanvas"));

        foreach (int id in new[] { 3001, 3021, 3041 }) Assert.Equal(1, data.DicDebris[id].num);
        Assert.Equal(10, data.CurRole.moodvalue);
    }

    [Fact]
    public void AnItemAtZeroOffersTheMarketAndGoesHomeWithItOpen()
    {
        // No items are given, so food slot 3 is at zero and its button offers the market instead.
        DataManager data = Enter("Btn_shiwu", 60);
        GameFixture.Run(Food + "3/Btn_item");
        Assert.True(WindowManager._windows.ContainsKey("UIGoShiChang"));

        // Confirming goes home with the market window open, and openID is then expected to be 0.
        GameFixture.Run("click UICanvas/LevelTwo/UIGoShiChang/Btn_Affirm", "wait 2");
        Assert.True(HeadlessPlayer.Find("UICanvas/UIScene2").activeInHierarchy);
        Assert.True(WindowManager._windows.ContainsKey("UIShiChang"));
        Assert.Equal(0, data.openID);
    }

    [Fact]
    public void MoodDropsTo10WhenTheCleanAndFedTimersRunOut()
    {
        DataManager data = Enter("Btn_shiwu", 90, 3041);
        data.CleanState = true;
        data.xTime.qingjiezhitime = 2;
        // Feeding first clears hunger and starts its timer, so jiezhitime can be cut to 2 seconds
        // just after.
        GameFixture.Run(Food + "1/Btn_item");
        data.xTime.jiezhitime = 2;
        // Both 2-second timers run out within the three-second wait, which turns CleanState off
        // and JiEState on while mood stays at 90.
        GameFixture.Run("wait 3");
        Assert.False(data.CleanState);
        Assert.True(data.JiEState);
        Assert.Equal(90, data.CurRole.moodvalue);

        // When hangzangTime runs out, mood falls to 10; jiETime is then tested the same way after
        // mood is reset to 90.
        data.hangzangTime = 2;
        GameFixture.Run("wait 2");
        Assert.Equal(10, data.CurRole.moodvalue);
        data.CurRole.moodvalue = 90;
        data.jiETime = 2;
        GameFixture.Run("wait 2");
        Assert.Equal(10, data.CurRole.moodvalue);
    }
}
