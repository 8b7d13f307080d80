/// <summary>
/// Constants shared across the game.
/// </summary>
public static class GameDefine
{
    // Seconds between hall heartbeats, and the silence after which the connection counts as lost.
    public const float CONFIG_HEART_BEAT = 10f;
    public const float MAX_HEART_BEAT = 30f;

    // Audio table ids of the UI sounds.
    public const int SOUNDBUTTONID = 2;
    public const int SOUNDCLOSEID = 3;
    public const int SOUNDDRESSID = 4;

    // PlayerPrefs keys of the settings.
    public const string KEY_SET_SOUNDMUTE = "SetSoundMute";
    public const string KEY_SET_MUSICMUTE = "SetMusicMute";

    // PlayerPrefs key of the day the survival guide was last shown.
    public const string KEY_GUIDEACTIVE0 = "GuideActive0";

    // Room types (the modes of the timed activities).
    public const ushort ROOMTYPE_SHENGCUN = 0;
    public const ushort ROOMTYPE_HONGBAO = 2;

    /// <summary>
    /// Fits a panel to the screen; the stand-in's screen needs no change.
    /// </summary>
    public static void UIScreenReset(UnityEngine.Transform tf)
    {
    }

    /// <summary>
    /// The local time of a server timestamp in seconds.
    /// </summary>
    public static System.DateTime ConvertIntDatetime(ulong uTime)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return dtStart.AddSeconds(uTime);
    }
}
