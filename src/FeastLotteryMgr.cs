/*
 * Holds a lucky-lottery activity: its time window, the remaining free draws, the gold and ticket
 * cost of one draw, and the current list of reward items. InitData loads all of this from a server
 * proto and fires ForceUpdate. TakenChanged and OnTryLotteryResult apply later updates and fire
 * their own delegates. NeedNotice combines the time window, a one-shot flag cleared by OnNoticed,
 * and the free-draw count.
 */
using System.Collections.Generic;

public class FeastLotteryMgr
{
    //单件
    private static FeastLotteryMgr m_instance = null;
    private uint                 m_uStartTime = 0;
    private uint                 m_uEndTime = 0;
    private ushort               m_uTaken = 0;						  //产品每日免费抽取次数
    private ushort               m_uCostGold = 0;					  //产品需要钻石产品需要消耗
    private ushort               m_uCostToken = 0;                    //产品需要奖券
    /// <summary>
    /// Public, and replaced by reference with the proto's rewarditems on InitData and on each draw
    /// result.
    /// </summary>
    public List<msg_class.itemdata> m_listItems = new List<msg_class.itemdata>();
    /// <summary>
    /// Starts true and is reset by neither ResetData nor InitData, so once OnNoticed clears it, it
    /// stays false for the life of the instance.
    /// </summary>
    private bool      m_bNeedNotice = true;
    public delegate void TokenChanged(ushort uTaken);
    public delegate void OnGetTryResult(int nIndex, uint uID, ushort uNum);
    public delegate void ForceUpdate();
    public TokenChanged  m_eventTakenChanged;
    public OnGetTryResult m_eventOnGetTryResult;
    public ForceUpdate m_eventForceUpdate;

    public FeastLotteryMgr()
    {
        
    }
	
	public static FeastLotteryMgr Instance()
	{
		if(m_instance == null )
		{
			m_instance = new FeastLotteryMgr();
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
        m_uTaken = 0;
        m_listItems.Clear();
    }

    public void InitData(uint uStartTime, uint uEndTime, ushort uTaken, msg_class.protolucklottery ptLuckLottery)
    {
        ResetData();
        m_uStartTime = uStartTime;
        m_uEndTime = uEndTime;
        m_uTaken = uTaken;
        m_uCostGold = ptLuckLottery.needgold;
        m_uCostToken = ptLuckLottery.needlotteryitem;
        m_listItems = ptLuckLottery.rewarditems;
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

    /// <summary>
    /// The value is the new free-draw count stored in m_uTaken.
    /// </summary>
    public void TakenChanged(ushort uTaken)
    {
        m_uTaken = uTaken;
        if (m_eventTakenChanged != null)
        {
            m_eventTakenChanged(m_uTaken);
        }
    }

    public uint GetTakenCounts()
    {
        return m_uTaken;
    }

    public bool IsActiveInTime()
    {
        return (TimeSynchronization.ServerTimestamp >= m_uStartTime && TimeSynchronization.ServerTimestamp <= m_uEndTime);
    }

    public void OnTryLotteryResult(msg_class.protolucklottery ptLuckLottery, msg_class.itemdata selectitem)
    {
        m_uCostGold = ptLuckLottery.needgold;
        m_uCostToken = ptLuckLottery.needlotteryitem;
        int nIndex = 0;

        // The position is found in the list from before this draw, matching both protoid and num;
        // it is then swapped for the new rewarditems. FindIndex gives -1 when nothing matches, and
        // that -1 is passed on to the delegate.
        nIndex = m_listItems.FindIndex(delegate(msg_class.itemdata o) {
            return (o.protoid == selectitem.protoid && o.num == selectitem.num);
        });

        m_listItems.Clear();
        m_listItems = ptLuckLottery.rewarditems;
        if (m_eventOnGetTryResult != null)
        {
            // num is narrowed to ushort for the delegate.
            m_eventOnGetTryResult(nIndex, selectitem.protoid, (ushort)selectitem.num);
        }
    }

    public List<msg_class.itemdata> GetSelectItems()
    {
        return m_listItems;
    }

    public string GetCostString()
    {
        // The ticket part is appended only when the ticket cost is above zero; gold 20 with
        // tickets 0 gives just the gold amount.
        if (m_uCostToken > 0)
        {
            return ("消耗:" + m_uCostGold + "钻+" + m_uCostToken + "个券");
        }
        else
        {
            return ("消耗:" + m_uCostGold + "钻");
        }
    }

    public void OnNoticed()
    {
        m_bNeedNotice = false;
    }

    public bool NeedNotice()
    {
        if(false == IsActiveInTime())
        {
            return false;
        }
        // Outside the window this is false. Inside it, after OnNoticed with 2 free draws left, it
        // is still true because m_uTaken is above zero.
        return m_bNeedNotice || 0 < m_uTaken;
    }

}
