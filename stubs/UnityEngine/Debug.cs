// Part of the engine stand-in (stubs/UnityEngine): Debug and LogType. Messages go to standard error
// and to StandIn.LogMessage / Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public sealed class Debug
    {
        /// <summary>
        /// Plain logs, warnings and errors pass an empty stack trace to the log listeners here,
        /// where Unity hands them the calling stack.
        /// </summary>
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (StandIn.LogToConsole)
            {
                Console.Error.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
                if (type == LogType.Exception && stackTrace.Length > 0) Console.Error.WriteLine(stackTrace);
            }
            StandIn.RaiseLog(text, stackTrace, type);
        }
    }
}
