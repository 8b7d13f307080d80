/// <summary>
/// A trumpet line broadcast to every player; ChatTime in seconds.
/// </summary>
public class TrumpetData
{
    public long RoleId;
    public ushort RoleIconId;
    public string RoleName;
    public string Message;
    public long ChatTime;
}
