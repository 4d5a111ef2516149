using System;

/// <summary>
/// Date and random helpers.
/// </summary>
public static class GTTools
{
    /// <summary>
    /// Reads the dates the client writes ("Y-M-D long time", long date) in the current culture.
    /// A missing or unreadable date gives DateTime.MinValue.
    /// </summary>
    public static DateTime StringToTime(string s)
    {
        DateTime time;
        DateTime.TryParse(s, out time);
        return time;
    }

    /// <summary>
    /// Whole seconds from before to now (callers count the offline time in seconds).
    /// </summary>
    public static int GetSubSeconds(DateTime now, DateTime before)
    {
        return (int)(now - before).TotalSeconds;
    }

    /// <summary>
    /// A random int from min up to, not including, max.
    /// </summary>
    public static int RandomNum(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
