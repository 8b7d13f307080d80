/*
 * Tracks a recharge-reward activity: its time window, the player's charged gold, the reward ids
 * already claimed, and each reward's gold threshold keyed by reward id. InitData replaces all of
 * this from server data. HaveGetReward and ChargegoldChanged then apply later updates. Each of
 * these three recomputes the notice flag and fires its delegate if one is attached. GetRewardState
 * compares the charged gold with one reward's threshold to report it as claimed, claimable or not
 * reached.
 */
using System.Collections.Generic;

public class FeastChargeMgr
{
    //单件
    private static FeastChargeMgr m_instance = null;
    private uint           m_uStartTime = 0;
    private uint           m_uEndTime = 0;
    private uint           m_uChargeGold = 0;
    private List<int>      m_listHaved = new List<int>();
    /// <summary>
    /// Reward definitions keyed by rewardid; InitData fills it with Dictionary.Add, so two entries
    /// with the same rewardid in one list make it throw.
    /// </summary>
    private Dictionary<int, msg_class.protodata> m_dicProtoData = new Dictionary<int, msg_class.protodata>();
    private bool       m_bNeedNotice = false;
    public delegate void ChargeGoldChanged();
    public delegate void GetReward(int nID); 
    public delegate void ForceUpdate(); 
    public GetReward m_eventGetReward;  
    public ChargeGoldChanged m_eventChargeGold;  
    public ForceUpdate  m_eventForceUpdate;  

    // ---------------------------------------------------
    public FeastChargeMgr()
    {
        
    }

	public static FeastChargeMgr Instance()
	{
		if(m_instance == null )
		{
			m_instance = new FeastChargeMgr();
			m_instance.Awake();
		}
		return m_instance;
	}
	
    void Awake()
    {
        ResetData();
    }

    void ResetData()
    {
        m_uStartTime = 0;
        m_uEndTime = 0;
        m_uChargeGold = 0;
        m_bNeedNotice = false;
        m_listHaved.Clear();
        m_dicProtoData.Clear();
    }

    public void InitData(uint uStartTime, uint uEndTime, uint uChargeGold, List<int> listHaved, List<msg_class.protodata> listPt)
    {
        ResetData();
        m_uStartTime = uStartTime;
        m_uEndTime = uEndTime;
        m_uChargeGold = uChargeGold;
        // The caller's list object itself is kept, so HaveGetReward later appends to that same
        // list.
        m_listHaved = listHaved;
        for (int i = 0; i < listPt.Count; ++i)
        {
            m_dicProtoData.Add(listPt[i].rewardid, listPt[i]);
        }
        // The flag is recomputed before ForceUpdate fires, so listeners that read NeedNotice get
        // the value for the new data.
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

    void RefreshNoticeState()
    {
        m_bNeedNotice = false;
        foreach (KeyValuePair<int, msg_class.protodata> itr in m_dicProtoData)
        {
            // One reached but unclaimed reward is enough: with 500 charged gold, a reward needing
            // 300 that is not in the claimed list sets the flag and stops the scan.
            if (m_uChargeGold >= itr.Value.needchargegold && !m_listHaved.Contains(itr.Value.rewardid))
            {
                m_bNeedNotice = true;
                break;
            }
        }
    }

    public void HaveGetReward(int nRewardID)
    {
        m_listHaved.Add(nRewardID);
        // The delegate runs before RefreshNoticeState, so a handler that calls NeedNotice still
        // sees the flag from before this claim; ChargegoldChanged uses the same order.
        if (m_eventGetReward != null)
        {
            m_eventGetReward(nRewardID);
        }
        RefreshNoticeState();
    }

    public void ChargegoldChanged(uint uGold)
    {
        m_uChargeGold = uGold;
        if (m_eventChargeGold != null)
        {
            m_eventChargeGold();
        }
        RefreshNoticeState();
    }

    public Dictionary<int, msg_class.protodata> GetData()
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
        // A claimed id reports as claimed even without a definition; an id that is neither claimed
        // nor defined falls through as not reached.
        if (m_listHaved.Contains(nID))
        {
            state = eActiveItemState.eActiveItemState_already;
        }
        else if (m_dicProtoData.ContainsKey(nID))
        {
            msg_class.protodata ptData = m_dicProtoData[nID];
            if (ptData != null)
            {
                if (m_uChargeGold >= ptData.needchargegold)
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

    public uint GetChargeGold()
    {
        return m_uChargeGold;
    }

    public bool NeedNotice()
    {
        return m_bNeedNotice;
    }
}
