// Stand-in for UnityEngine.Application, Time, Screen, SystemInfo and Input (UnityEngine.dll), as a phone would answer.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        public static string dataPath { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "";
        public static string streamingAssetsPath { get; internal set; } = "";

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { Debug.Trace("[Application] OpenURL " + url); }

        public static void Quit()
        {
            Debug.Trace("[Application] Quit");
            EngineLoop.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback threaded = logMessageReceivedThreaded, main = logMessageReceived;
            // as in the engine, an exception in a log handler is not passed on to the code that logged
            try { if (threaded != null) threaded(condition, stackTrace, type); if (main != null) main(condition, stackTrace, type); }
            catch (System.Exception e) { Debug.Trace("[Exception] in a log handler: " + e); }
        }

        internal static void ResetState()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            runInBackground = false;
            targetFrameRate = -1;
        }
    }

    // Fixed game time: every frame is 1/30 s; real time follows game time so that runs repeat.
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = EngineLoop.FrameTime;
        public static int frameCount { get; internal set; }

        internal static void ResetTime()
        {
            time = 0f;
            frameCount = 0;
            deltaTime = EngineLoop.FrameTime;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        static string uid;

        // Stable on one machine: a hash of the machine and user names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uid == null)
                {
                    byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in h) sb.Append(b.ToString("x2"));
                    uid = sb.ToString();
                }
                return uid;
            }
        }

        public static string deviceModel { get { return "Brirofen Device"; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Keys come from EngineLoop.PressKey (the start's commands); the screen is not touched directly (taps go through NGUI).
    public static class Input
    {
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        public static bool GetKeyUp(KeyCode key) { return EngineLoop.frameKeys.Contains(key); }
    }

    // The keys of a phone: the back key.
    public enum KeyCode { None = 0, Escape = 27 }
}
