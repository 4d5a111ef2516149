/*
 * Runs a real GameServer on a free port, points HTTPDate at it, starts the host and clears the
 * DataManager singleton. It then posts a QQ role and steps frames until the first logon completes,
 * and checks that the role, shelf items, tasks, races and rankings have arrived. Next it changes
 * gold and a shelf item, saves through QuitApp, wipes the local copies, reloads role and shelf,
 * and expects the changed values back. The finally block stops the server even when an assert
 * fails.
 */
using System.Linq;
using HeadlessPlayer = UnityEngine.Headless.Player;
using Xunit;

public class ServerTests
{
    [Fact]
    public void StartUpChainFillsDataManagerAndASaveComesBack()
    {
        GameServer server = new GameServer(GameServer.FreePort());
        server.Start();
        try
        {
            HeadlessPlayer.Reset();
            HTTPDate.BaseUrl = server.BaseUrl;
            Host.Register();
            Host.Start();
            // Sets PureSingleton<DataManager>'s private static _instance to null before
            // DataManager.instance is read, so the test works with the instance obtained
            // afterwards rather than one left from earlier in the process.
            typeof(PureSingleton<DataManager>).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            DataManager data = DataManager.instance;

            // what Logon's QQ login does once authorised: a fresh role, then role/qq/<user id> starts the chain
            data.CurRole = new XRole { issoundeffect = true };
            HTTPDate.Instance.PostRole(HTTPDate.BaseUrl + "role/qq/tester", "tester");
            // Polls at most 100 frames, so a chain that never finishes ends in the assert below
            // instead of hanging.
            for (int i = 0; i < 100 && !data.isFirstLogon; i++) HeadlessPlayer.Frame();

            Assert.True(data.isFirstLogon);
            Assert.True(data.CurRole.roleid > 0);
            // The keys must be exactly 1 to shelfnum, for example {1, 2, 3} for three shelves.
            Assert.Equal(Enumerable.Range(1, data.CurRole.shelfnum), data.DicItem.Keys.OrderBy(k => k));
            Assert.True(new[] { 2, 12, 21, 29, 41, 45 }.All(data.DicTask.ContainsKey));
            Assert.Equal(new[] { 1, 2, 3, 4 }, data.DicRace.Keys.OrderBy(k => k));
            Assert.True(data.DictRanking.Count >= 9);

            // a save, then the next load of the same account hands it back
            int roleid = data.CurRole.roleid;
            data.CurRole.goldnum = 12345;
            data.DicItem[1].cfgid = 1001;
            data.isDengLu = true;
            HTTPDate.Instance.QuitApp();
            HeadlessPlayer.Frame();
            // Both local copies are wiped so the values asserted below can only come from the
            // reload.
            data.CurRole = null;
            data.DicItem.Clear();
            HTTPDate.Instance.PostRole(HTTPDate.BaseUrl + "role/qq/tester", "tester");
            HeadlessPlayer.Frame();
            // The shelf is requested only after the role has loaded, which refills DicItem[1].
            HTTPDate.Instance.PostRoleShelf();
            HeadlessPlayer.Frame();

            Assert.Equal(roleid, data.CurRole.roleid);
            Assert.Equal(12345, data.CurRole.goldnum);
            Assert.Equal(1001, data.DicItem[1].cfgid);
        }
        finally
        {
            server.Stop();
        }
    }
}
