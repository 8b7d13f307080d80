/// <summary>
/// A member of your team, as the corps channel addresses him.
/// </summary>
public class Corps
{
    public ulong RoleId;
    public string Channel;
    public string appKey;
    public string NickName;
}
