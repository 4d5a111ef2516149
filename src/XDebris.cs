using System;

/// <summary>
/// An owned item or its fragments. num is 1 once unlocked, or the stock of a consumable.
/// </summary>
[Serializable]
public class XDebris
{
    public int roleid;
    public int cfgid;
    public int num;
    public int debrisnum;
    public int pos;
    public string type;
    public bool ischuandai;
    public bool isred;
}
