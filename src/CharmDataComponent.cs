using System.Collections.Generic;

/// <summary>
/// The charm rankings of the player RankPersonInfoMgr holds: who gave him how much charm, this
/// week and last week, his total charm and what you gave him.
/// </summary>
public class CharmDataComponent
{
    public class CharmFriendly
    {
        public uint m_nFriendly;
        public string m_strName;
        public ulong m_lPlayerID;
        public ushort m_nIcon;
    }

    public delegate void EventCharmFriendly(ulong playerID, eCharmListType type);
    public EventCharmFriendly m_eventCharmFriendly;

    // 榜单显示的条数
    const int MAX_SHOW = 10;

    public uint Charm;
    public uint SelfToFriendly;

    private Dictionary<eCharmListType, List<CharmFriendly>> m_dicFriendly = new Dictionary<eCharmListType, List<CharmFriendly>>();

    public void GetCharmData(eCharmListType type)
    {
        ServerMsgMgr.Instance().RequestCharmList(RankPersonInfoMgr.Instance().PlayerID, type);
    }

    /// <summary>
    /// Highest first; null until the server has sent that list.
    /// </summary>
    public List<CharmFriendly> GetCharmFriendly(eCharmListType type)
    {
        List<CharmFriendly> list;
        m_dicFriendly.TryGetValue(type, out list);
        return list;
    }

    public void SetCharmData(ulong uPlayerID, eCharmListType type, uint uCharm, uint uSelfToFriendly, List<msg_class.charmfriendly> list)
    {
        Charm = uCharm;
        SelfToFriendly = uSelfToFriendly;
        List<CharmFriendly> listFriendly = new List<CharmFriendly>();
        foreach (msg_class.charmfriendly data in list)
        {
            CharmFriendly friendly = new CharmFriendly();
            friendly.m_nFriendly = data.friendly;
            friendly.m_strName = data.name;
            friendly.m_lPlayerID = data.roleid;
            friendly.m_nIcon = data.icon;
            listFriendly.Add(friendly);
        }
        listFriendly.Sort((a, b) => b.m_nFriendly.CompareTo(a.m_nFriendly));
        if (listFriendly.Count > MAX_SHOW)
        {
            listFriendly.RemoveRange(MAX_SHOW, listFriendly.Count - MAX_SHOW);
        }
        m_dicFriendly[type] = listFriendly;
        if (m_eventCharmFriendly != null)
            m_eventCharmFriendly(uPlayerID, type);
    }
}
