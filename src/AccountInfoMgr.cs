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

    public delegate void EventMoneyChange();
    public EventMoneyChange m_eventMoneyChange;

    public ulong PlayerID;

    public string Name
    {
        get { return m_attr.strName; }
    }

    public int Money
    {
        get { return m_attr.nMoney; }
    }

    public int Gold
    {
        get { return m_attr.nGold; }
    }

    public int Token
    {
        get { return m_attr.nTokey; }
    }
}
