/// <summary>
/// The chat SDK's app key of a channel (the part after '_' of a chat user name).
/// </summary>
public static class ChannelAppKey
{
    // Every channel shares one app key.
    public const string APPKEY = "ballchat";

    public static string GetAppKey(string strChannel)
    {
        return APPKEY;
    }
}
