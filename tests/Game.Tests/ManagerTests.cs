using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The managers' rules, through the lobby buttons and windows that use them.
public class ManagerTests
{
    const string Box = "UICanvas/LevelOne/UIUpgradeBox";

    // A guest in the lobby past the new-player guide.
    static DataManager Lobby()
    {
        return GameFixture.Guest();
    }

    static GameObject Find(string path)
    {
        return HeadlessPlayer.Find(path);
    }

    [Fact]
    public void AWindowOpenedTwiceIsOneWindow()
    {
        Lobby();
        int before = WindowManager._windows.Count;
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_upgradeBox", "click UICanvas/UIScene1/UILobby/bottomPanel/Btn_upgradeBox");

        Assert.Equal(before + 2, WindowManager._windows.Count); // the box and its backdrop
        int boxes = 0;
        foreach (Transform child in Find("UICanvas/LevelOne").transform) if (child.name == "UIUpgradeBox") boxes++;
        Assert.Equal(1, boxes);

        GameFixture.Run("click " + Box + "/Btn_close");
        Assert.Equal(before, WindowManager._windows.Count);
    }

    // Frames until the box shows the speed-up countdown as UIUpgradeBox writes it (one second less than stored).
    static int FramesUntil(Text time, DataManager data)
    {
        int frames = 0;
        while (time.text != string.Format("{0:D2}:{1:D2}", (data.clickreducetime - 1) / 60, (data.clickreducetime - 1) % 60) && frames < 30)
        {
            HeadlessPlayer.Frame();
            frames++;
        }
        return frames;
    }

    [Fact]
    public void ATimerLoopFiresOnTimeAndStopsWhenCleared()
    {
        DataManager data = Lobby();
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_upgradeBox", "click " + Box + "/ReduceTime/Btn_Get");
        Text time = Find(Box + "/ReduceTime/ShowTime/txt_time").GetComponent<Text>();

        // The window's 100 ms loop is the only writer of the countdown; at 30 frames a second it writes every third frame.
        data.clickreducetime = 100;
        Assert.InRange(FramesUntil(time, data), 1, 3);
        data.clickreducetime = 130;
        Assert.Equal(3, FramesUntil(time, data));

        GameFixture.Run("click " + Box + "/Btn_close");
        string shown = time.text;
        data.clickreducetime = 50;
        GameFixture.Run("wait 1");
        Assert.Equal(shown, time.text);
    }

    [Fact]
    public void ClaimingTheLastTierFinishesAMainTask()
    {
        DataManager data = Lobby();
        data.CurRole.grade = 11;
        data.DicTask[21].targetnext = 0;
        data.DicTask[21].awardtimes = 2; // levels 4 and 11 both reached
        GameFixture.Run("click UICanvas/UIScene1/hint/taskSortNote/TaskSort(Clone)/Get/Btn_Get", "wait 1");
        string get = "click UICanvas/LevelOne/UITask/principalDateView/Viewport/Content/TaskItem(Clone)/Btn/Btn_Get";

        GameFixture.Run(get);
        Assert.Equal(1, data.DicTask[21].targetnext);
        Assert.Equal(1, data.DicTask[21].awardtimes);
        Assert.Equal(0, data.DicTask[21].isfinish);

        GameFixture.Run(get);
        Assert.Equal(1, data.DicTask[21].targetnext); // stepped past the last tier and back onto it
        Assert.Equal(0, data.DicTask[21].awardtimes);
        Assert.Equal(2, data.DicTask[21].isfinish);
        Assert.Equal("等级达到11级", Find("UICanvas/LevelOne/UITask/principalDateView/Viewport/Content/TaskItem(Clone)/txt_Caption").GetComponent<Text>().text);
    }
}
