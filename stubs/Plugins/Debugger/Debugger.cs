// Stand-in for tolua's Debugger: its log calls go to Unity's log.
public static class Debugger
{
    public static void LogError(string str)
    {
        UnityEngine.Debug.LogError(str);
    }
}
