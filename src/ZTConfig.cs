/*
 * Loads each config table from Resources and serves its rows by id. LoadAllConfigs must run before
 * any getter or any read of DicItem, because until then every dictionary is null. A getter returns
 * null for an id the table lacks. GetChengZhangBi does arithmetic on the ChengZhangBi array and
 * reads no table.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The config tables, loaded from Resources/Config/*.json. Every dictionary holds its rows in ascending id order.
/// </summary>
public class ZTConfig : PureSingleton<ZTConfig>
{
    public Dictionary<int, DBItem> DicItem;
    public Dictionary<int, DBTaskSort> DicTaskSort;
    public Dictionary<int, DBSign> DicSign;
    public Dictionary<int, DBExp> DicExp;
    public Dictionary<int, DBUpgrade> DicUpgrade;
    Dictionary<int, DBTask> dicTask;
    Dictionary<int, DBTaskAward> dicTaskAward;     // key TaskID * 100 + Stage
    Dictionary<int, DBSkill> dicSkill;

    // Growth of a beaten rival's charm by its place 1..4, in percent.
    static readonly int[] ChengZhangBi = { 0, 110, 120, 130, 150 };

    public void LoadAllConfigs()
    {
        DicItem = Load<DBItem>("Item", r => r.CfgId);
        dicTask = Load<DBTask>("Task", r => r.TaskID);
        dicTaskAward = Load<DBTaskAward>("TaskAward", r => r.TaskID * 100 + r.Stage);
        DicTaskSort = Load<DBTaskSort>("TaskSort", r => r.CfgId);
        DicSign = Load<DBSign>("Sign", r => r.CfgId);
        dicSkill = Load<DBSkill>("Skill", r => r.CfgId);
        DicExp = Load<DBExp>("Exp", r => r.CfgId);
        DicUpgrade = Load<DBUpgrade>("Upgrade", r => r.CfgId);
    }

    static Dictionary<int, T> Load<T>(string table, Func<T, int> id)
    {
        // If a table is missing from Resources, Resources.Load returns null and this line throws.
        List<T> rows = JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>("Config/" + table).text);
        rows.Sort((a, b) => id(a).CompareTo(id(b)));
        Dictionary<int, T> dic = new Dictionary<int, T>();
        // Dictionary.Add throws on a repeated id, so a table with two rows for one id makes
        // LoadAllConfigs throw, and the tables after it stay unloaded.
        foreach (T row in rows)
            dic.Add(id(row), row);
        return dic;
    }

    public DBItem GetDBItem(int cfgid)
    {
        DBItem row;
        DicItem.TryGetValue(cfgid, out row);
        return row;
    }

    public DBItem GetItemInfor(int cfgid)
    {
        // Same lookup as GetDBItem.
        return GetDBItem(cfgid);
    }

    public DBTask GetDBTask(int taskId)
    {
        DBTask row;
        dicTask.TryGetValue(taskId, out row);
        return row;
    }

    public DBTaskAward GetTaskAward(int taskId, int stage)
    {
        DBTaskAward row;
        // Task 3, stage 2 looks up key 302. A stage of 100 or more would reach another task's
        // keys.
        dicTaskAward.TryGetValue(taskId * 100 + stage, out row);
        return row;
    }

    public DBSkill GetDBSkill(int cfgid)
    {
        DBSkill row;
        dicSkill.TryGetValue(cfgid, out row);
        return row;
    }

    /// <summary>
    /// A beaten rival's new charm from its place 1..4 and its charm now.
    /// </summary>
    public int GetChengZhangBi(int pos, int charmvalue)
    {
        // The integer math truncates: place 4 with charm 250 gives 250 * 150 / 100 = 375. Place 0
        // gives 0, and a place above 4 throws IndexOutOfRangeException.
        return charmvalue * ChengZhangBi[pos] / 100;
    }
}
