using System;

/// <summary>
/// Helpers shared by the chat screens.
/// </summary>
public class ChatUtils
{
    /// <summary>
    /// Now, in milliseconds since 1970-01-01 UTC, as TimeFormat reads its stamps.
    /// </summary>
    public static string GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
    }
}
