// Stand-in for the game's server (the dog-tribe/... HTTP API the client calls): answers on 127.0.0.1, keeps each role's saves in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class GameServer
{
    // Double fields of the models: LitJson reads them only when written with a decimal point.
    static readonly HashSet<string> Doubles = new HashSet<string> { "goldnum", "diamondnum", "earnings", "price" };
    // Market stock: seven kinds of three tiers each; the tier is the row's grade.
    static readonly int[] MarketFirsts = { 3001, 3005, 3009, 3013, 3021, 3031, 3041 };

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<int, Dictionary<string, JsonNode>> roles = new Dictionary<int, Dictionary<string, JsonNode>>();
    readonly List<JsonObject> others = new List<JsonObject>();   // the other players in the ranking

    public GameServer(int port)
    {
        BaseUrl = "http://127.0.0.1:" + port + "/dog-tribe/";
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        string[] names = { "Ahu", "Beibei", "Coco", "Dudu", "Erha", "Fanfan", "Guagua", "Huahua", "Jiji" };
        for (int i = 0; i < 9; i++)
        {
            JsonObject r = NewRole(0, null);
            r["nickname"] = names[i];
            r["rolemodel"] = i % 2 == 0 ? "man" : "woman";
            r["diamondnum"] = i < 3 ? 30000 - 10000 * i : 100;
            r["charmvalue"] = i >= 3 && i < 6 ? 6000 - 2000 * (i - 3) : 50;
            r["doggrade"] = i >= 3 && i < 6 ? 30 - 10 * (i - 3) : 1;
            r["jifen"] = i >= 6 ? 900 - 300 * (i - 6) : 0;
            others.Add(r);
        }
    }

    public string BaseUrl { get; }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
        server.Start();
        Console.WriteLine("Game server stand-in at " + server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }   // stopped
            try
            {
                ctx.Request.InputStream.CopyTo(Stream.Null);   // bodies repeat the path or the id; ignored
                string answer = Answer(ctx.Request.RawUrl);
                ctx.Response.StatusCode = answer == null ? 404 : 200;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{}");
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("server: " + ctx.Request.RawUrl + ": " + e.Message);
                ctx.Response.Abort();
            }
        }
    }

    // rawUrl: /dog-tribe/<key>/<verb>/<rest>; a save's rest is its JSON, percent-encoded (query included).
    string Answer(string rawUrl)
    {
        int at = rawUrl.IndexOf("dog-tribe/");
        if (at < 0) return null;
        string[] p = rawUrl.Substring(at + "dog-tribe/".Length).Split('/', 3);
        string key = p[0], verb = p.Length > 1 ? p[1] : "", rest = p.Length > 2 ? Uri.UnescapeDataString(p[2]) : "";
        if (verb == "update") return Save(key, JsonNode.Parse(rest));
        if (key == "role")
        {
            switch (verb)
            {
                case "adds": return Write(Role(NextId(), null)["role"]);
                case "qq":
                    int id = roles.Where(r => (string)r.Value["role"]["accountid"] == rest).Select(r => r.Key).FirstOrDefault();
                    return Write(Role(id > 0 ? id : NextId(), rest)["role"]);
                case "desc": return Write(new JsonArray(Top("diamondnum").Concat(Top("charmvalue")).Concat(Top("jifen")).Select(r => r.DeepClone()).ToArray()));
                case "descRoleId":
                    JsonNode me = Role(int.Parse(rest), null)["role"];
                    return Write(new JsonArray(Rank(me, "diamondnum"), Rank(me, "charmvalue"), Rank(me, "jifen")));
            }
            return null;
        }
        Dictionary<string, JsonNode> d = Role(int.Parse(rest), null);
        if (!d.ContainsKey(key)) return null;
        if ((key == "dayUpdate" || key == "task") && (string)d[key + ".day"] != Today())
        {
            // a new day: daily counters start again and everyday tasks reopen
            d[key + ".day"] = Today();
            if (key == "dayUpdate") d[key] = NewDayUpdate(int.Parse(rest));
            else foreach (JsonNode t in d[key].AsArray().Where(t => (string)t["type"] == "everyday")) { t["isfinish"] = 0; t["amount"] = 0; }
        }
        if (key == "time") d[key]["logintime"] = Now();
        return Write(d[key]);
    }

    // A save replaces that part of the role the payload names (its roleid, or the first row's); one that names none is stored nowhere.
    string Save(string key, JsonNode payload)
    {
        JsonNode first = payload is JsonArray a ? a.FirstOrDefault() : payload;
        int id = (int)Number(first?["roleid"]);
        if (id > 0) Role(id, null)[key] = payload;
        return "{}";
    }

    int NextId()
    {
        return roles.Count == 0 ? 1 : roles.Keys.Max() + 1;
    }

    // The role's stored parts, made with the starting rows on first sight.
    Dictionary<string, JsonNode> Role(int id, string account)
    {
        if (roles.TryGetValue(id, out Dictionary<string, JsonNode> d)) return d;
        const int shelfnum = 6;
        JsonObject role = NewRole(id, account);
        role["shelfnum"] = shelfnum;
        JsonArray items = new JsonArray(), tasks = new JsonArray(), race = new JsonArray(), market = new JsonArray();
        for (int pos = 1; pos <= shelfnum; pos++) items.Add(new JsonObject { ["cfgid"] = 0, ["roleid"] = id, ["pos"] = pos });
        foreach (int t in Enumerable.Range(2, 11).Concat(Enumerable.Range(21, 9)).Concat(Enumerable.Range(41, 5)))
            tasks.Add(new JsonObject
            {
                ["taskid"] = t, ["type"] = t < 21 ? "everyday" : t < 41 ? "mainTask" : "bisai", ["isfinish"] = 0,
                ["awardtimes"] = 0, ["amount"] = 0, ["finishtimes"] = 0, ["targetnext"] = 0, ["roleid"] = id
            });
        int[] rivals = { 1001, 1002, 1003, 1101 }, charms = { 0, 100, 600, 1610 };
        for (int i = 0; i < 4; i++)
            race.Add(new JsonObject { ["roleid"] = id, ["pos"] = i + 1, ["cfgid"] = rivals[i], ["charmvalue"] = charms[i], ["charmvalueorder"] = 0, ["xingxiang"] = 0 });
        foreach (int first in MarketFirsts)
            for (int g = 1; g <= 3; g++)
                market.Add(new JsonObject { ["cfgid"] = first + g - 1, ["price"] = g == 1 ? 1000 : g == 2 ? 5000 : 20000, ["grade"] = g, ["roleid"] = id });
        JsonObject time = new JsonObject();
        foreach (string f in new[] { "getdiatime", "getshipintime", "getgoldtime", "getjianzhutime", "getguizutime", "shichangupgradetime",
            "shuaxindogtime", "qingjiezhitime", "jiezhitime", "skill1", "skill2", "skill3" }.Concat(Enumerable.Range(1, 7).Select(n => "jzpos" + n + "time")))
            time[f] = 0;
        time["logintime"] = Now();
        time["roleid"] = id;
        d = new Dictionary<string, JsonNode>
        {
            ["role"] = role, ["item"] = items, ["task"] = tasks, ["price"] = new JsonArray(), ["backpack"] = new JsonArray(),
            ["time"] = time, ["weekUpdate"] = new JsonObject { ["roleid"] = id }, ["dayUpdate"] = NewDayUpdate(id),
            ["debris"] = new JsonArray(), ["race"] = race, ["shichang"] = market, ["task.day"] = Today(), ["dayUpdate.day"] = Today()
        };
        roles[id] = d;
        return d;
    }

    static JsonObject NewRole(int id, string account)
    {
        return new JsonObject
        {
            ["roleid"] = id, ["accountid"] = account, ["nickname"] = "", ["rolemodel"] = "man", ["step"] = 0, ["isnew"] = true,
            ["grade"] = 1, ["exp"] = 0, ["goldnum"] = 0, ["diamondnum"] = 0, ["earnings"] = 0, ["moodvalue"] = 100, ["charmvalue"] = 0,
            ["doggrade"] = 0, ["newdoggrade"] = 0, ["gradebox"] = 1, ["shelfnum"] = 6, ["size"] = 1, ["signnum"] = 0,
            ["signdata"] = "2000-01-01", ["leavetime"] = Now(), ["shichangcfgid"] = 3081, ["rzcfgid"] = 0, ["jifen"] = 0,
            ["jzgrade"] = 1, ["ispaizhao"] = false, ["isludeng"] = false, ["isupgradebox"] = false, ["isfirstclick"] = true,
            ["issecondclick"] = true, ["issoundeffect"] = true, ["isplaymusic"] = true, ["shipinrange"] = 12,
            ["jianzhudebrisrange"] = 1, ["zhuangshidebrisrange"] = 1, ["wanjurange"] = 4, ["guizudebrisrange"] = 3, ["haveguizu"] = 0,
            ["zuanshiranking"] = 9999, ["meilizhiranking"] = 9999, ["jifenranking"] = 9999
        };
    }

    static JsonObject NewDayUpdate(int id)
    {
        JsonObject day = new JsonObject();
        List<string> fields = new List<string> { "getdiatimes", "getshipintimes", "getjianzhutimes", "getjianzhudiatimes", "getguizutimes",
            "getguizudiatimes", "getshiwutimes", "getgoldtimes", "getgolddiatimes", "xiangziyutimes" };
        foreach (string kind in new[] { "shiwu", "yaopin", "muyulu" })
            for (int n = 1; n <= 3; n++) fields.Add("shichang" + kind + n + "times");
        for (int n = 1; n <= 4; n++)
            foreach (string which in new[] { "one", "two", "three" }) fields.Add("shichangpro" + n + which + "times");
        foreach (string f in fields) day[f] = 0;
        day["isdougou"] = false;
        day["ismuyu"] = false;
        day["ischifan"] = false;
        day["roleid"] = id;
        return day;
    }

    // The three best by a field among the other players and every stored role.
    IEnumerable<JsonNode> Top(string field)
    {
        return others.Concat(roles.Values.Select(d => d["role"])).OrderByDescending(r => Number(r[field])).Take(3);
    }

    int Rank(JsonNode me, string field)
    {
        return 1 + others.Concat(roles.Values.Select(d => d["role"])).Count(r => Number(r[field]) > Number(me[field]));
    }

    static double Number(JsonNode n)
    {
        return n == null ? 0 : double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture);
    }

    static string Today()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    static string Now()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    // The JSON text, every double field written with a decimal point.
    static string Write(JsonNode node)
    {
        Decimals(node);
        return node.ToJsonString();
    }

    static void Decimals(JsonNode node)
    {
        if (node is JsonArray a) foreach (JsonNode n in a) Decimals(n);
        if (!(node is JsonObject o)) return;
        foreach (string k in o.Select(p => p.Key).ToList())
        {
            string text = o[k]?.ToJsonString();
            if (Doubles.Contains(k) && text != null && text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0) o[k] = JsonNode.Parse(text + ".0");
            else Decimals(o[k]);
        }
    }
}
