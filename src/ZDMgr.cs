/*
 * Holds the client's copy of the player's own team (id, leader, pending applications, reapply end
 * time) and a cache of other teams, their honour lists and the cared set, filled by the Set,
 * AddCare and RemoveCare calls as server replies arrive. Each setter updates its store before
 * raising its delegate, if one is attached, so a handler can read the new values through
 * GetZDInfo, GetHonorList, IsCared or GetLeaderID.
 */
using System.Collections.Generic;
using msg_class;

/// <summary>
/// The player's team ("ZD") and the teams seen from the hall: fed by the server's team replies,
/// read by the team panels, which listen to its events.
/// </summary>
public class ZDMgr
{
    private static ZDMgr m_instance = null;

    public delegate void EventID(ulong uID);
    public delegate void EventCareList(List<zhandui> list);
    public delegate void EventMemberInfo(List<zhanduirole> list);
    public delegate void EventRecruitList(List<ulong> list);
    public delegate void EventOtherInfo(ZDInfo info);

    public EventCareList m_eventGetCareListInfo;
    public EventID m_eventAddCare;
    public EventID m_eventRemoveCare;
    public EventMemberInfo m_eventMemberInfo;
    public EventID m_eventLeaderChange;
    public EventRecruitList m_eventRecruitList;
    public EventOtherInfo m_eventOtherInfo;
    public EventID m_eventZDIDChange;

    private ulong m_uMyID = 0;              //所在战队id，0为无战队
    private ulong m_uLeaderID = 0;          //所在战队队长
    private ushort m_uApplyNum = 0;         //待队长审核的申请数
    private ulong m_uCoolEndTime = 0;       //可再次申请的服务器时间

    private Dictionary<ulong, ZDInfo> m_dicZDInfo = new Dictionary<ulong, ZDInfo>();
    private Dictionary<ulong, List<zhdui_honor>> m_dicHonor = new Dictionary<ulong, List<zhdui_honor>>();
    private HashSet<ulong> m_setCare = new HashSet<ulong>();

    public static ZDMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ZDMgr();
        }
        return m_instance;
    }

    public ulong GetMyID()
    {
        return m_uMyID;
    }

    public bool IsLeader()
    {
        // Needs a team id first; the leader id comes from SetMemberInfo and is compared with the
        // logged-in player's id.
        return m_uMyID != 0 && m_uLeaderID == AccountInfoMgr.Instance().PlayerID;
    }

    /// <summary>
    /// Red dot of the members tab: the leader has applications to look at.
    /// </summary>
    public bool NeedNoticeCheckMember()
    {
        return IsLeader() && m_uApplyNum > 0;
    }

    /// <summary>
    /// Seconds until the player may apply to a team again; 0 when free to apply.
    /// </summary>
    public ulong GetLeftCoolTime()
    {
        ulong uNow = TimeSynchronization.ServerTimestamp;
        // Checks before subtracting so an expired cooldown gives 0 instead of wrapping the
        // unsigned value: end 1300 and now 1240 give 60, now 1400 gives 0.
        return m_uCoolEndTime > uNow ? m_uCoolEndTime - uNow : 0;
    }

    public ZDInfo GetZDInfo(ulong uID)
    {
        ZDInfo info;
        m_dicZDInfo.TryGetValue(uID, out info);
        return info;
    }

    public bool IsCared(ulong uID)
    {
        return m_setCare.Contains(uID);
    }

    public List<zhdui_honor> GetHonorList(ulong uID)
    {
        List<zhdui_honor> list;
        m_dicHonor.TryGetValue(uID, out list);
        return list;
    }

    public void SetMyID(ulong uID)
    {
        m_uMyID = uID;
        // Leaving the team (id 0) also drops the leader and the application count, so IsLeader and
        // the red dot turn off; a nonzero id keeps them until SetMemberInfo arrives.
        if (uID == 0)
        {
            m_uLeaderID = 0;
            m_uApplyNum = 0;
        }
        if (m_eventZDIDChange != null)
            m_eventZDIDChange(uID);
    }

    public void SetCoolTime(ulong uLeftTime)
    {
        // Turns the server's remaining seconds into an absolute end time: now 1000 plus 300 left
        // gives 1300.
        m_uCoolEndTime = TimeSynchronization.ServerTimestamp + uLeftTime;
    }

    public void SetRecruitList(List<zhandui_info> list)
    {
        List<ulong> listID = new List<ulong>();
        for (int i = 0; i < list.Count; ++i)
        {
            // Each team is cached by SetZDInfo and only the ids go to listeners, which look
            // details up with GetZDInfo; the server's order is kept.
            listID.Add(SetZDInfo(list[i]).nID);
        }
        if (m_eventRecruitList != null)
            m_eventRecruitList(listID);
    }

    public void SetOtherInfo(zhandui_info data, bool bCared, List<zhdui_honor> listHonor)
    {
        ZDInfo info = SetZDInfo(data);
        // Replaces any honour list stored for this team, and the cared flag is updated too before
        // the event so handlers see both.
        m_dicHonor[info.nID] = listHonor;
        SetCare(info.nID, bCared);
        if (m_eventOtherInfo != null)
            m_eventOtherInfo(info);
    }

    public void SetCareList(List<zhandui> list)
    {
        // The set is rebuilt from scratch, so ids missing from the new list stop counting as
        // cared.
        m_setCare.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            m_setCare.Add(list[i].zhanduiid);
        }
        if (m_eventGetCareListInfo != null)
            m_eventGetCareListInfo(list);
    }

    public void AddCare(ulong uID)
    {
        SetCare(uID, true);
        if (m_eventAddCare != null)
            m_eventAddCare(uID);
    }

    public void RemoveCare(ulong uID)
    {
        SetCare(uID, false);
        if (m_eventRemoveCare != null)
            m_eventRemoveCare(uID);
    }

    public void SetMemberInfo(ulong uLeaderID, ushort uApplyNum, List<zhanduirole> list)
    {
        // Worked out before the overwrite; a previous leader of 0 is the first load and raises no
        // leader event: 0 to 42 stays quiet, 42 to 57 reports 57.
        bool bLeaderChange = m_uLeaderID != 0 && m_uLeaderID != uLeaderID;
        m_uLeaderID = uLeaderID;
        m_uApplyNum = uApplyNum;
        if (m_eventMemberInfo != null)
            m_eventMemberInfo(list);
        // Raised after the member event, so handlers already have the new roster.
        if (bLeaderChange && m_eventLeaderChange != null)
            m_eventLeaderChange(uLeaderID);
    }

    /// <summary>
    /// The team's leader, for the post shown beside each member.
    /// </summary>
    public ulong GetLeaderID()
    {
        return m_uLeaderID;
    }

    void SetCare(ulong uID, bool bCared)
    {
        if (bCared)
            m_setCare.Add(uID);
        else
            m_setCare.Remove(uID);
    }

    ZDInfo SetZDInfo(zhandui_info data)
    {
        // A fresh entry is built for each reply and replaces the one stored under the same team
        // id, so the latest reply wins.
        ZDInfo info = new ZDInfo();
        info.nID = data.zhanduiid;
        info.strName = data.zhanduiname;
        info.uIconID = data.icon;
        info.uLeaderID = data.leaderid;
        info.strLeaderName = data.leader;
        info.strNotice = data.notice;
        info.uLevel = data.level;
        info.uCurNum = data.members;
        info.uMaxNum = data.maxnum;
        info.uScore = data.score;
        info.uRankNum = data.rankno;
        info.uFansNum = data.attentions;
        info.chktype = data.chktype;
        info.needgrade = data.needgrade;
        m_dicZDInfo[info.nID] = info;
        return info;
    }
}
