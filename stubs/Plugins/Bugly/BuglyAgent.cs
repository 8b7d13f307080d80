// Stand-in for the Bugly crash-reporting plug-in: it takes the log callback as the plug-in does,
// and reports nowhere, since there is no crash-report service here.
using UnityEngine;

public static class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }

    public static void EnableExceptionHandler()
    {
    }

    /// <summary>
    /// Hands every Unity log message to the callback.
    /// </summary>
    public static void RegisterLogCallback(LogCallbackDelegate callback)
    {
        Application.logMessageReceived += (condition, stackTrace, type) => callback(condition, stackTrace, type);
    }

    public static void ReportException(string name, string message, string stackTrace)
    {
    }
}
