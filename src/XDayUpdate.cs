/*
 * Holds one role's per-day counters and three per-day flags, with no logic. Unity's serializer
 * reads and writes each public field by its name.
 */
using System;

/// <summary>
/// Daily claim counters; the server zeroes them on a new day.
/// </summary>
[Serializable]
public class XDayUpdate
{
    public int roleid;
    public int getdiatimes;
    public int getgolddiatimes;
    public int getgoldtimes;
    public int getguizudiatimes;
    public int getguizutimes;
    public int getjianzhudiatimes;
    public int getjianzhutimes;
    public int getshipintimes;
    public int getshiwutimes;
    public int xiangziyutimes;
    /// <summary>
    /// The shichang counters come in numbered groups of three per kind, with one field for each.
    /// Another slot therefore needs a new field, because there is no array.
    /// </summary>
    public int shichangmuyulu1times;
    public int shichangmuyulu2times;
    public int shichangmuyulu3times;
    public int shichangpro1onetimes;
    public int shichangpro1twotimes;
    public int shichangpro1threetimes;
    public int shichangpro2onetimes;
    public int shichangpro2twotimes;
    public int shichangpro2threetimes;
    public int shichangpro3onetimes;
    public int shichangpro3twotimes;
    public int shichangpro3threetimes;
    public int shichangpro4onetimes;
    public int shichangpro4twotimes;
    public int shichangpro4threetimes;
    public int shichangshiwu1times;
    public int shichangshiwu2times;
    public int shichangshiwu3times;
    public int shichangyaopin1times;
    public int shichangyaopin2times;
    public int shichangyaopin3times;
    /// <summary>
    /// These three are flags rather than counts, so each records only whether its action happened.
    /// </summary>
    public bool ischifan;
    public bool isdougou;
    public bool ismuyu;
}
