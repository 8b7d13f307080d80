/*
 * Holds the profile of the player being viewed from the rankings in a lazily created singleton.
 * SetViewRole overwrites the id and basic attributes from a view_role reply, and the rank profile
 * and photo pages read them back from here.
 */
using System.Collections.Generic;

/// <summary>
/// The player whose profile is open in RankInfoPanel, as the server sent it.
/// </summary>
public class RankPersonInfoMgr
{
    private static RankPersonInfoMgr m_instance = null;

    public ulong PlayerID;
    public ATTR m_attr = new ATTR();
    // 各模式的对战场数
    public List<uint> ListGameInfo = new List<uint>();
    public List<LogResult> ListGameLog = new List<LogResult>();
    public List<HornoData> ListGameHorno = new List<HornoData>();

    private CharmDataComponent m_charm = new CharmDataComponent();

    public static RankPersonInfoMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new RankPersonInfoMgr();
        }
        return m_instance;
    }

    public CharmDataComponent GetCharmDataComponent()
    {
        return m_charm;
    }

    public void SetViewRole(msg_class.view_role_s2c.Data data)
    {
        PlayerID = data.roleid;
        // A fresh ATTR is made each time, so attributes that this reply does not set fall back to
        // defaults instead of keeping the previous player's values.
        m_attr = new ATTR();
        m_attr.strName = data.name;
        m_attr.sHeadIconID = (short)data.iconid;
        m_attr.sSex = (short)data.sex;
        m_attr.strSignature = data.signature;
        m_attr.nPlayCounts = (int)data.playcounts;
    }
}
