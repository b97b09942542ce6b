// Stand-in for UnityEngine.Debug, Logger and LogType (UnityEngine.dll): the console log, thread-safe.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;

        /// <summary>
        /// Only logEnabled is consulted and the message type is ignored; Unity's Logger also drops
        /// types that its filterLogType excludes, a setting this stub does not have.
        /// </summary>
        internal bool Allows(LogType type)
        {
            return logEnabled;
        }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static Logger theLogger = new Logger();

        public static Logger logger { get { return theLogger; } }

        internal static void ResetLogger() { theLogger = new Logger(); }

        public static void Log(object message) { Write(LogType.Log, message, false); }

        public static void Log(object message, Object context) { Write(LogType.Log, message, false); }

        public static void LogWarning(object message) { Write(LogType.Warning, message, false); }

        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, false); }

        public static void LogError(object message) { Write(LogType.Error, message, false); }

        public static void LogError(object message, Object context) { Write(LogType.Error, message, false); }

        public static void LogException(Exception exception) { WriteException(exception, false); }

        public static void LogException(Exception exception, Object context) { WriteException(exception, false); }

        // Exceptions the engine catches from scripts bypass the logger's switch, as in the player.
        internal static void LogEngineException(Exception exception, Object context) { WriteException(exception, true); }

        // The engine's own messages (its errors, the device's trace) bypass the logger's switch, as in the player.
        internal static void LogEngineError(string message) { Emit(LogType.Error, message, Environment.StackTrace, true); }

        internal static void Trace(string message)
        {
            lock (gate)
            {
                Action<string> sink = EngineLoop.LogSink;
                if (sink != null) sink(message);
            }
        }

        static void WriteException(Exception e, bool always)
        {
            string msg = e == null ? "null" : e.GetType().FullName + ": " + e.Message;
            Emit(LogType.Exception, msg, e == null ? "" : (e.StackTrace ?? ""), always);
        }

        static void Write(LogType type, object message, bool always)
        {
            string msg = message == null ? "Null" : message.ToString();
            Emit(type, msg, type == LogType.Log ? "" : Environment.StackTrace, always);
        }

        static void Emit(LogType type, string message, string stackTrace, bool always)
        {
            if (!always && !theLogger.Allows(type)) return;
            lock (gate)
            {
                string line;
                switch (type)
                {
                    case LogType.Warning: line = "[Warning] " + message; break;
                    case LogType.Error:
                    case LogType.Assert: line = "[Error] " + message; break;
                    case LogType.Exception: line = "[Exception] " + message + (string.IsNullOrEmpty(stackTrace) ? "" : "\n" + stackTrace); break;
                    default: line = message; break;
                }
                Action<string> sink = EngineLoop.LogSink;
                if (sink != null) sink(line);
            }
            Application.RaiseLog(message, stackTrace, type);
        }
    }
}
