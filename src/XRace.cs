using System;

/// <summary>
/// A race rival in slot pos 1..4.
/// </summary>
[Serializable]
public class XRace
{
    public int roleid;
    public int cfgid;
    public int pos;
    public int charmvalue;
    public int charmvalueorder;
    public int xingxiang;
}
