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

    // The account's currencies; a change raises m_eventMoneyChange.
    public int Money
    {
        get { return m_attr.nMoney; }
        set { m_attr.nMoney = value; MoneyChanged(); }
    }

    public int Gold
    {
        get { return m_attr.nGold; }
        set { m_attr.nGold = value; MoneyChanged(); }
    }

    public int Token
    {
        get { return m_attr.nToken; }
        set { m_attr.nToken = value; MoneyChanged(); }
    }

    void MoneyChanged()
    {
        if (m_eventMoneyChange != null)
        {
            m_eventMoneyChange();
        }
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
    // PlayerPrefs keys of the login that a later start logs in with again.
    const string KEY_LOGINMODEL = "LoginModel";
    const string KEY_GUESTID = "GuestID";
    const string KEY_MEMBERID = "MemberID";
    const string KEY_MEMBERPWD = "MemberPwd";
    const string KEY_LASTNOTICEDATE = "LastNoticeDate";

    public short LoginModel
    {
        get { return (short)UnityEngine.PlayerPrefs.GetInt(KEY_LOGINMODEL, 0); }
    }

    public string GuestID
    {
        get { return UnityEngine.PlayerPrefs.GetString(KEY_GUESTID, string.Empty); }
    }

    public string MemberID
    {
        get { return UnityEngine.PlayerPrefs.GetString(KEY_MEMBERID, string.Empty); }
    }

    public string MemberPwd
    {
        get { return UnityEngine.PlayerPrefs.GetString(KEY_MEMBERPWD, string.Empty); }
    }

    /// <summary>
    /// The day the guest notice was last shown.
    /// </summary>
    public string LastNoticeDate
    {
        get { return UnityEngine.PlayerPrefs.GetString(KEY_LASTNOTICEDATE, string.Empty); }
        set { UnityEngine.PlayerPrefs.SetString(KEY_LASTNOTICEDATE, value); }
    }

    /// <summary>
    /// The account's own id, as its login knows it: the guest id or the member id.
    /// </summary>
    public string AccountID
    {
        get { return LoginModel == GameDefine.LOGIN_TAG_GUEST ? GuestID : MemberID; }
    }

    // The red packet won in the current match.
    public int CurHongBao;

    public string RoomName = string.Empty;

    public delegate void EventActivity(ushort uSlot);
    public EventActivity m_eventAddActivity;
    public EventActivity m_eventDelActivity;

    private System.Collections.Generic.List<ushort> m_listActivityBoxSlot = new System.Collections.Generic.List<ushort>();

    public System.Collections.Generic.List<ushort> GetActivityBoxSlotList()
    {
        return m_listActivityBoxSlot;
    }

    /// <summary>
    /// Keeps an accepted login, so that the next start logs in the same way.
    /// </summary>
    public void SetLogin(short nLoginModel, string strGuestID, string strMemberID, string strMemberPwd)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_LOGINMODEL, nLoginModel);
        UnityEngine.PlayerPrefs.SetString(KEY_GUESTID, strGuestID);
        UnityEngine.PlayerPrefs.SetString(KEY_MEMBERID, strMemberID);
        UnityEngine.PlayerPrefs.SetString(KEY_MEMBERPWD, strMemberPwd);
    }

    /// <summary>
    /// Forgets the role; the next start shows the login screen. The guest id stays, so a guest
    /// logs in to the same account again.
    /// </summary>
    public void LogOut()
    {
        PlayerID = 0;
        UnityEngine.PlayerPrefs.SetInt(KEY_LOGINMODEL, 0);
    }

    /// <summary>
    /// Applies an attribute that the server changed, then tells the listeners.
    /// </summary>
    public void SetAttr(msg_class.kv attr)
    {
        switch ((AccoutAttributeType)attr.key)
        {
            case AccoutAttributeType.AccoutAttributeType_NickName:
                m_attr.strName = attr._value_string;
                break;
            case AccoutAttributeType.AccoutAttributeType_HeadIconID:
                m_attr.sHeadIconID = attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_Level:
                m_attr.sLevel = attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_Star:
                m_attr.sStar = attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_FirstChargeState:
                m_attr.sFirstChargeState = (sbyte)attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_Grade:
                m_attr.sGrade = attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_ExchangeTimes:
                m_attr.nExchangeTimes = attr._value_short;
                break;
            case AccoutAttributeType.AccoutAttributeType_HongBao:
                m_attr.nHongBao = attr._value_int;
                break;
        }
        if (m_eventAttrChange != null)
        {
            m_eventAttrChange(attr);
        }
    }
}
