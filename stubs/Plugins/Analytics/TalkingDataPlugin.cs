// Stand-in for TalkingData (analytics service): logs each call (as the device would, whatever the game's log switch) and keeps it in Calls.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataPlugin
{
    /// <summary>Every call made, in order, as "Method(arg, ...)".</summary>
    public static List<string> Calls = new List<string>();

    public static void SessionStarted(string appKey, string channelId)
    {
        Record("SessionStarted(" + appKey + ", " + channelId + ")");
    }

    public static void TrackEventWithLabel(string eventId, string eventLabel)
    {
        Record("TrackEventWithLabel(" + eventId + ", " + eventLabel + ")");
    }

    static void Record(string call)
    {
        lock (Calls)
        {
            Calls.Add(call);
        }
        EngineLoop.LogSink?.Invoke("[TalkingData] " + call);
    }
}
