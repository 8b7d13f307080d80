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
    public delegate void EventDelSkin(ushort uID);
    public EventDelSkin m_eventDelSkin;

    public delegate void EventAttrChange(msg_class.kv msgKV);
    public EventAttrChange m_eventAttrChange;

    // Set at login while the mystery store / daily top-up gift have news; emptied when opened.
    public string MysteryLoginTime = string.Empty;
    public string FirstLoginTime = string.Empty;

    // The room: the type of the room the account plays in and the key to rejoin it.
    public byte RoomType;
    public string JoinRoomKey = string.Empty;

    public delegate void EventMoneyChange();
    public EventMoneyChange m_eventMoneyChange;

    public string Name
    {
        get { return m_attr.strName; }
    }

    public int Money
    {
        get { return m_attr.nMoney; }
        set { m_attr.nMoney = value; }
    }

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

    public int Token
    {
        get { return m_attr.nTokey; }
        set { m_attr.nTokey = value; }
    }

    /// <summary>
    /// A skin is owned while the account holds its item.
    /// </summary>
    public bool IsHasSkin(int nID)
    {
        return ItemsMgr.Instance().GetItemCount(nID) > 0;
    }

    // The day sign-in state and the equipped emojis, as the server last reported them.
    public ushort DaySign;
    public System.Collections.Generic.List<int> m_listEquipEmoji = new System.Collections.Generic.List<int>();
}
