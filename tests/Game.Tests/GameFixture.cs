using System;
using System.IO;
using System.Reflection;
using UnityEngine.Headless;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the host starts it: one server stand-in for the test run, a fresh player and fresh game singletons a test.
public static class GameFixture
{
    static GameServer server;

    public static void Start()
    {
        if (server == null)
        {
            server = new GameServer(GameServer.FreePort());
            server.Start();
        }
        HTTPDate.BaseUrl = server.BaseUrl;
        HeadlessPlayer.Reset();
        foreach (Type t in typeof(DataManager).Assembly.GetTypes())
        {
            if (IsSingleton(t, typeof(PureSingleton<>))) typeof(PureSingleton<>).MakeGenericType(t).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (IsSingleton(t, typeof(MonoSingletion<>))) typeof(MonoSingletion<>).MakeGenericType(t).GetField("Instance").SetValue(null, null);
        }
        TimerManager.timerList.Clear();
        WindowManager._windows.Clear();
        Host.Register();
        Host.Start();
    }

    // A guest whose role is set as a saved one would be (past the guide: step 23, then ready) before the lobby starts; then the lobby.
    public static DataManager Guest(Action<DataManager> ready = null)
    {
        Start();
        Run("click Logon/LoginButton/TouristBtn", "wait 1");
        DataManager data = DataManager.instance;
        data.CurRole.step = 23;
        if (ready != null) ready(data);
        Run("wait 9");
        return data;
    }

    static bool IsSingleton(Type t, Type singleton)
    {
        return t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == singleton;
    }

    // Typed commands, one a line, as the player reads them; returns what they print.
    public static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines) Commands.Execute(line, output);
        return output.ToString();
    }
}
