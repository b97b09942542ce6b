// Stand-in for ReYun Tracking (analytics service): logs each call (as the device would, whatever the game's log switch).
using UnityEngine;

public class ReYunTrack
{
    static ReYunTrack instance;

    public static ReYunTrack Instance
    {
        get
        {
            if (instance == null)
                instance = new ReYunTrack();
            return instance;
        }
    }

    public void Track_Init(string appKey, string channelId)
    {
        Record("Track_Init(" + appKey + ", " + channelId + ")");
    }

    public void Track_SetEvent(string eventName)
    {
        Record("Track_SetEvent(" + eventName + ")");
    }

    public void Track_Register(string account)
    {
        Record("Track_Register(" + account + ")");
    }

    public void Track_Login(string account)
    {
        Record("Track_Login(" + account + ")");
    }

    static void Record(string call)
    {
        EngineLoop.LogSink?.Invoke("[ReYun] " + call);
    }
}
