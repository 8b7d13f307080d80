/*
 * Tracks a contribution-based reward activity: its time window, the current contribution, the
 * claimed reward ids, and each reward's friendlyvalue threshold keyed by rewardid. InitData
 * replaces all state from server data, and HaveGetReward and OnContributionChanged apply later
 * updates. Each of these recomputes the notice flag before firing its delegate, so handlers
 * already see the new NeedNotice value. GetRewardState compares the contribution with a reward's
 * friendlyvalue to report it as claimed, claimable or not reached.
 */
using System.Collections.Generic;
public class FeastCostMgr
{
	//单件
	private static FeastCostMgr m_instance = null;
    private uint                 m_uStartTime = 0;
    private uint                 m_uEndTime = 0;
    private uint                 m_uContribution = 0;
    /// <summary>
    /// Claimed ids are uint while callers pass int, so ids are cast on both add and lookup; a
    /// negative id becomes the same large uint each time and still matches.
    /// </summary>
    private List<uint>           m_listHaved = new List<uint>();
    private Dictionary<int, msg_class.protofriendly> m_dicProtoData = new Dictionary<int, msg_class.protofriendly>();
    private bool                 m_bNeedNotice = false;
    public delegate void ContributionChanged();
    public delegate void GetReward(int nID); 
    public delegate void ForceUpdate(); 
    public GetReward m_eventGetReward; 
    public ContributionChanged m_eventContribution;
    public ForceUpdate m_eventForceUpdate;

    public FeastCostMgr()
    {
        
    }

	public static FeastCostMgr Instance()
	{
		if(m_instance == null )
		{
			m_instance = new FeastCostMgr();
			m_instance.Awake();
		}
		return m_instance;
	}
	
    void Awake()
    {
        ResetData();
    }
    /// <summary>
    /// m_bNeedNotice is not cleared here; InitData recomputes it right after loading.
    /// </summary>
    void ResetData()
    {
        m_uStartTime = 0;
        m_uEndTime = 0;
        m_uContribution = 0;
        m_listHaved.Clear();
        m_dicProtoData.Clear();
    }

    public void InitData(uint uStartTime, uint uEndTime, uint uContribution, List<uint> listHaved, List<msg_class.protofriendly> listPt)
    {
        ResetData();
        m_uStartTime = uStartTime;
        m_uEndTime = uEndTime;
        m_uContribution = uContribution;
        // The caller's list object is kept, and HaveGetReward appends to it.
        m_listHaved = listHaved;
        for (int i = 0; i < listPt.Count; ++i)
        {
            // Dictionary.Add throws if two definitions in one list share a rewardid.
            m_dicProtoData.Add(listPt[i].rewardid, listPt[i]);
        }
        RefreshNoticeState();
        if (m_eventForceUpdate != null)
        {
            m_eventForceUpdate();
        }
    }

    public uint StartTime()
    {
        return m_uStartTime;
    }

    public uint EndTime()
    {
        return m_uEndTime;
    }

    public void HaveGetReward(int nRewardID)
    {
        m_listHaved.Add((uint)nRewardID);
        // The flag is refreshed before the delegate fires, so a handler calling NeedNotice already
        // sees this claim; OnContributionChanged follows the same order.
        RefreshNoticeState();
        if (m_eventGetReward != null)
        {
            m_eventGetReward(nRewardID);
        }
    }

    public void OnContributionChanged(uint uDegree)
    {
        m_uContribution = uDegree;
        RefreshNoticeState();
        if (m_eventContribution != null)
        {
            m_eventContribution();
        }
    }

    public Dictionary<int, msg_class.protofriendly> GetData()
    {
        return m_dicProtoData;
    }

    public bool IsActiveInTime()
    {
        // Both ends are inclusive against the synchronized server timestamp.
        return (TimeSynchronization.ServerTimestamp >= m_uStartTime && TimeSynchronization.ServerTimestamp <= m_uEndTime);
    }

    public eActiveItemState GetRewardState(int nID)
    {
        eActiveItemState state = eActiveItemState.eActiveItemState_not;
        // Claimed ids win over definitions; an unknown, unclaimed id stays not reached.
        if (m_listHaved.Contains((uint)nID))
        {
            state = eActiveItemState.eActiveItemState_already;
        }
        else if (m_dicProtoData.ContainsKey(nID))
        {
            msg_class.protofriendly ptData = m_dicProtoData[nID];
            if (ptData != null)
            {
                if (m_uContribution >= ptData.friendlyvalue)
                {
                    state = eActiveItemState.eActiveItemState_can;
                }
                else
                {
                    state = eActiveItemState.eActiveItemState_not;
                }
            }
        }
        return state;
    }

    public uint GetContribution()
    {
        return m_uContribution;
    }

    void RefreshNoticeState()
    {
        m_bNeedNotice = false;
        foreach (KeyValuePair<int, msg_class.protofriendly> itr in m_dicProtoData)
        {
            // With contribution 120, an unclaimed reward whose friendlyvalue is 100 sets the flag
            // and ends the scan.
            if (m_uContribution >= itr.Value.friendlyvalue && !m_listHaved.Contains((uint)itr.Value.rewardid))
            {
                m_bNeedNotice = true;
                break;
            }
        }
    }

    public bool NeedNotice()
    {
        return m_bNeedNotice;
    }
}
