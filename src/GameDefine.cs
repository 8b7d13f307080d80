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
}
