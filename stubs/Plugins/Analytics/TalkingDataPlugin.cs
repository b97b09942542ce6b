// Stand-in for TalkingData (analytics service): logs each call (as the device would, whatever the game's log switch).
using UnityEngine;

public static class TalkingDataPlugin
{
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
        EngineLoop.LogSink?.Invoke("[TalkingData] " + call);
    }
}
