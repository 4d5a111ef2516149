using System;

/// <summary>
/// Weekly state; the client only fetches it and sends it back.
/// </summary>
[Serializable]
public class XWeekUpdate
{
    public int roleid;
}
