/// <summary>
/// The logged-in account.
/// </summary>
public class AccountInfoMgr
{
    private static AccountInfoMgr m_instance = null;

    public ATTR m_attr = new ATTR();

    public static AccountInfoMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new AccountInfoMgr();
        }
        return m_instance;
    }

    public ulong PlayerID;              //角色id
}
