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
    /// Fits a panel to the screen. Views carry no sizes here, so there is nothing to fit.
    /// </summary>
    public static void UIScreenReset(UnityEngine.Transform tf)
    {
    }

    /// <summary>
    /// Seconds as "hh:mm:ss".
    /// </summary>
    public static string TransLateLeftTime(ulong uSeconds)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", uSeconds / 3600, uSeconds / 60 % 60, uSeconds % 60);
    }

    /// <summary>
    /// The join condition of a team: 0 anyone, 1 the leader's approval, 2 a grade at least needgrade.
    /// </summary>
    public static string GetConditionString(ushort chktype, ushort needgrade)
    {
        switch (chktype)
        {
            case 0:
                return "无限制";
            case 1:
                return "需要审核";
            default:
                return string.Format("等级达到{0}级", needgrade);
        }
    }

    /// <summary>
    /// The local time of a server timestamp in seconds.
    /// </summary>
    public static System.DateTime ConvertIntDatetime(ulong uTime)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return dtStart.AddSeconds(uTime);
    }
    // How the account logs in; 0 is no saved login.
    public const short LOGIN_TAG_GUEST = 1;
    public const short LOGIN_TAG_PLATFORM = 2;
    public const short LOGIN_TAG_ACCOUNT = 3;

    // A returning player logs in with the saved login at start.
    public const bool USE_FAST_LOGIN = true;

    // PlayerPrefs key: 1 once the player has been through the guide.
    public const string KEY_FIRSTGUIDE = "FirstGuide";

    // Seconds between asking for the place in the login queue.
    public const float QUEUEQUERYTIME = 5f;

    // The slot of the activity chest in the hall.
    public const ushort ACTIVITY_BOX_SLOT = 0;
}
