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

    // The room: the account's role id, the type of the room it plays in and the key to rejoin it.
    public ulong PlayerID;
    public byte RoomType;
    public string JoinRoomKey = string.Empty;

    public delegate void EventMoneyChange();
    public EventMoneyChange m_eventMoneyChange;

    /// <summary>
    /// The account's gold; a change raises m_eventMoneyChange.
    /// </summary>
    public int Gold
    {
        get { return m_attr.nGold; }
        set
        {
            m_attr.nGold = value;
            if (m_eventMoneyChange != null)
            {
                m_eventMoneyChange();
            }
        }
    }
}
