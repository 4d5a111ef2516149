// Stand-in for the Vungle ads SDK (global namespace): a loaded ad plays at once and always counts as fully watched.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
    public double TimeWatched { get; set; }
}

// Events are raised synchronously from the call; a loaded placement stays available after it is played.
public class Vungle
{
    static readonly HashSet<string> loaded = new HashSet<string>();

    public static event Action onInitializeEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    // A new start of the game (each test starts one) drops the handlers the previous start added.
    public static void init(string appId)
    {
        onAdStartedEvent = null;
        onAdFinishedEvent = null;
        adPlayableEvent = null;
        onInitializeEvent?.Invoke();
    }

    public static void loadAd(string placementID)
    {
        loaded.Add(placementID);
        adPlayableEvent?.Invoke(placementID, true);
    }

    public static bool isAdvertAvailable(string placementID) { return loaded.Contains(placementID); }

    public static void playAd(string placementID)
    {
        onAdStartedEvent?.Invoke(placementID);
        onAdFinishedEvent?.Invoke(placementID, new AdFinishedEventArgs { IsCompletedView = true, TimeWatched = 15 });
    }
}
