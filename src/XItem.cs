using System;

/// <summary>
/// A shelf slot (pos 1..shelfnum, cfgid 0 = empty) or a dog in the bag (pos = DBItem.Pos).
/// Sketch1..3 are the accessory ids the dog wears.
/// </summary>
[Serializable]
public class XItem
{
    public int cfgid;
    public int roleid;
    public int pos;
    public int Sketch1;
    public int Sketch2;
    public int Sketch3;

    public XItem()
    {
    }

    public XItem(int cfgid, int roleid, int pos)
    {
        this.cfgid = cfgid;
        this.roleid = roleid;
        this.pos = pos;
    }

    /// <summary>
    /// A null first accessory means none.
    /// </summary>
    public XItem(int cfgid, int roleid, int pos, int? sketch1, int sketch2, int sketch3) : this(cfgid, roleid, pos)
    {
        Sketch1 = sketch1 ?? 0;
        Sketch2 = sketch2;
        Sketch3 = sketch3;
    }
}
