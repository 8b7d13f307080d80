/// <summary>
/// How a ZDMemberContainer row shows its member.
/// </summary>
public enum eMemberType
{
    eMemberType_View = 0,       //只查看
}
