/*
 * Holds the day's missions by quest id and the ids of the activity rewards already taken.
 * SetMissions replaces both, and both it and OnGetReward raise m_eventMissionChange so that
 * listening panels rebuild. Points and reward states are not stored: they are computed on each
 * call from mission progress and the quest and reward tables.
 */
using System.Collections.Generic;

/// <summary>
/// The daily missions and the activity rewards: points come from the finished missions, and a
/// reward can be taken once the points reach it.
/// </summary>
public class DailyMissonMgr
{
    private static DailyMissonMgr m_instance = null;

    private Dictionary<int, msg_class.qdata> m_dicMission = new Dictionary<int, msg_class.qdata>();
    private List<int> m_listGotReward = new List<int>();

    public delegate void EventMissionChange();
    public EventMissionChange m_eventMissionChange;

    public static DailyMissonMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new DailyMissonMgr();
        }
        return m_instance;
    }

    public void SetMissions(List<msg_class.qdata> list, List<int> listGotReward)
    {
        // A new list replaces the old one entirely, and a repeated quest id keeps its last entry.
        m_dicMission.Clear();
        foreach (msg_class.qdata data in list)
        {
            m_dicMission[data.questid] = data;
        }
        // The list is kept as given, so OnGetReward adds to this same list object.
        m_listGotReward = listGotReward;
        MissionChanged();
    }

    public List<msg_class.qdata> GetMissions()
    {
        // A new list on each call, so callers may change it without touching the stored missions.
        return new List<msg_class.qdata>(m_dicMission.Values);
    }

    void MissionChanged()
    {
        if (m_eventMissionChange != null)
        {
            m_eventMissionChange();
        }
    }

    public msg_class.qdata GetMission(int nQuestID)
    {
        msg_class.qdata data;
        m_dicMission.TryGetValue(nQuestID, out data);
        return data;
    }

    /// <summary>
    /// The points of the missions whose progress has reached their target.
    /// </summary>
    public int GetActiveValue()
    {
        int nValue = 0;
        foreach (msg_class.qdata data in m_dicMission.Values)
        {
            Protoquest quest = Singleton<ProtoManager>.instance.ProtoQuestTable.get(data.questid);
            // A mission with parms 3 and 5 adds nothing, while one with 5 and 5 adds its quest's
            // activevalue. A quest id missing from the table adds nothing.
            if (quest != null && data.parms[0] >= data.parms[1])
            {
                nValue += quest.activevalue;
            }
        }
        return nValue;
    }

    public eActiveItemState GetRewardState(Protoactive_reward ptReward)
    {
        // Taken is checked first, so a taken reward never shows as claimable even with enough
        // points.
        if (m_listGotReward.Contains(ptReward.id))
        {
            return eActiveItemState.eActiveItemState_already;
        }
        if (GetActiveValue() >= ptReward.activevlue)
        {
            return eActiveItemState.eActiveItemState_can;
        }
        return eActiveItemState.eActiveItemState_not;
    }

    public void OnGetReward(int nID)
    {
        m_listGotReward.Add(nID);
        MissionChanged();
    }

    /// <summary>
    /// Whether an activity reward waits to be taken.
    /// </summary>
    public bool NeedNotice()
    {
        foreach (Protoactive_reward ptReward in Singleton<ProtoManager>.instance.ProtoActRewardTable.get().Values)
        {
            if (GetRewardState(ptReward) == eActiveItemState.eActiveItemState_can)
            {
                return true;
            }
        }
        return false;
    }
}
