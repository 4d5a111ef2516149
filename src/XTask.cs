using System;

/// <summary>
/// A task's progress. isfinish: 0 in progress, 1 claimable, 2 claimed.
/// </summary>
[Serializable]
public class XTask
{
    public int roleid;
    public int taskid;
    public string type;
    public int amount;
    public int isfinish;
    public int awardtimes;
    public int finishtimes;
    public int targetnext;
}
