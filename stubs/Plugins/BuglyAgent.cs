// Stand-in for the Tencent Bugly crash-report SDK (BuglyAgent): reports nothing; hands the engine's log messages to the registered callback.
using UnityEngine;

public class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    private static LogCallbackDelegate logCallback;

    private static bool debugMode;

    private static bool handlerEnabled;

    public static void ConfigDebugMode(bool enable)
    {
        debugMode = enable;
    }

    public static void InitWithAppId(string appId)
    {
        if (debugMode)
        {
            Debug.Log("[Bugly] init " + appId);
        }
    }

    /// <summary>
    /// From now on every log message of the engine, errors and exceptions included, goes to the
    /// registered callback.
    /// </summary>
    public static void EnableExceptionHandler()
    {
        if (!handlerEnabled)
        {
            handlerEnabled = true;
            Application.logMessageReceived += OnLogMessage;
        }
    }

    public static void RegisterLogCallback(LogCallbackDelegate handler)
    {
        logCallback += handler;
    }

    public static void UnregisterLogCallback(LogCallbackDelegate handler)
    {
        logCallback -= handler;
    }

    private static void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        if (logCallback != null)
        {
            logCallback(condition, stackTrace, type);
        }
    }
}
