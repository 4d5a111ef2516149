/*
 * A plain data record of one role, with one public field for each property and no logic.
 */
using System;

/// <summary>
/// The player's role as the server sends it (login, ranking rows). Saved with JsonUtility, so public fields only.
/// </summary>
[Serializable]
public class XRole
{
    public int roleid;
    public string accountid;
    public string nickname;
    public string rolemodel;
    public int step;
    public bool isnew;
    public int grade;
    public int exp;
    /// <summary>
    /// Gold, diamonds and earnings are doubles, so amounts can go past the range of int.
    /// </summary>
    public double goldnum;
    public double diamondnum;
    public double earnings;
    public int moodvalue;
    public int charmvalue;
    public int doggrade;
    public int newdoggrade;
    public int gradebox;
    public int shelfnum;
    public float size;
    /// <summary>
    /// TaskDateSign marks the first signnum days of the current month as signed.
    /// </summary>
    public int signnum;
    /// <summary>
    /// These dates are strings because JsonUtility does not serialize DateTime.
    /// </summary>
    public string signdata;
    public string leavetime;
    public int shichangcfgid;
    public int rzcfgid;
    public int jifen;
    public int jzgrade;
    public bool ispaizhao;
    public bool isludeng;
    public bool isupgradebox;
    public bool isfirstclick;
    public bool issecondclick;
    public bool issoundeffect;
    public bool isplaymusic;
    public int shipinrange;
    public int jianzhudebrisrange;
    public int zhuangshidebrisrange;
    public int wanjurange;
    public int guizudebrisrange;
    public int haveguizu;
    public int zuanshiranking;
    public int meilizhiranking;
    public int jifenranking;
}
