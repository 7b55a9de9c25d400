// Stand-in for UnityEngine: Debug (logs to standard output) and LogType.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // The stack trace is always empty here; Unity passes one to logMessageReceived.
            Write(LogType.Log, ToText(message), "");
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, ToText(message), "");
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, ToText(message), "");
        }

        private static string ToText(object message)
        {
            return message != null ? message.ToString() : "Null";
        }

        private static void Write(LogType type, string condition, string stackTrace)
        {
            string prefix = "";
            switch (type)
            {
                case LogType.Warning: prefix = "Warning: "; break;
                case LogType.Error: prefix = "Error: "; break;
                case LogType.Assert: prefix = "Assert: "; break;
                case LogType.Exception: prefix = "Exception: "; break;
            }
            Console.WriteLine(prefix + condition);
            // as in Unity, the event is raised for messages logged on the main thread only
            if (UnityPlayer.MainThreadId == 0 || UnityPlayer.IsMainThread) Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
