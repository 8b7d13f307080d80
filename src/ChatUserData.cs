/// <summary>
/// A chat partner as the server knows him.
/// </summary>
public class ChatUserData
{
    public ulong RoleId;
    public ushort IconId;
    public ushort IsFriend;
    public string NickName;
}
