using System;

/// <summary>
/// A market item: the market tier it needs and its current gold price.
/// </summary>
[Serializable]
public class XShiChang
{
    public int roleid;
    public int cfgid;
    public int grade;
    public double price;
}
