/// <summary>
/// How a chat partner stands to you.
/// </summary>
public enum FriendType
{
    FRIEND_TYPE_NONE,
    FRIEND_TYPE_FRIEND,
}
