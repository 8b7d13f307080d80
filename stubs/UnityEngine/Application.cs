// Part of the engine stand-in (stubs/UnityEngine): Application, Screen and SleepTimeout.
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            targetFrameRate = -1;
        }

        public static int targetFrameRate { get; set; } = -1;

        // The player stops after the current frame: see StandIn.QuitRequested.
        public static void Quit() { StandIn.QuitRequested = true; }

        // Nothing is opened; the address is kept in StandIn.OpenedUrls.
        public static void OpenURL(string url) { StandIn.OpenedUrls.Add(url); }

        // The game's src folder stands in for the data folder; StreamingAssets lives in it.
        public static string dataPath { get { return StandIn.SourceFolder ?? Directory.GetCurrentDirectory(); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
    }

    public sealed class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
