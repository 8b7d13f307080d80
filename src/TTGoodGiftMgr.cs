/*
 * Singleton relay for charge data. GetChargeData stores the latest DDayChargeData and passes it to
 * m_eventDDayCharge, and GetDDayReward forwards a reward flag to m_eventDDayGetReward. When no
 * handler is set, neither call does anything beyond storing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDayChargeData
{
    public ulong TimeSpan = 0;
    public ushort DayChargeGold = 0;
    public ushort IsReward = 0;
    /// <summary>
    /// Not initialised, so it stays null unless the sender fills it.
    /// </summary>
    public List<msg_class.itemdata> listItems;
    public ushort ProtoDayChargeGold = 0;
}


public class TTGoodGiftMgr
{
    static TTGoodGiftMgr m_instance = null;
    private DDayChargeData m_dDayChargeData = new DDayChargeData();

    public delegate void DDayCharge(DDayChargeData data);
    public delegate void DDayGetReward(ushort isReward);
    public DDayCharge m_eventDDayCharge;
    public DDayGetReward m_eventDDayGetReward;

    public static TTGoodGiftMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new TTGoodGiftMgr();
            m_instance.Awake();
        }

        return m_instance;
    }

    private void Awake()
    {
    }

    public void GetChargeData(DDayChargeData ddayChargeData)
    {
        m_dDayChargeData = ddayChargeData;

        if (m_eventDDayCharge != null)
        {
            m_eventDDayCharge(m_dDayChargeData);
        }
    }
    public void GetDDayReward(ushort isReward)
    {
        if (m_eventDDayGetReward != null)
        {
            m_eventDDayGetReward(isReward);
        }
    }
    public bool HaveRewardCanGet()
    {
        // True if the account has a first-login time or the panel asks for its red dot; either
        // alone is enough.
        return AccountInfoMgr.Instance().FirstLoginTime != string.Empty || TTGoodGiftPanel.Instance().NeedShowRedDot() ;
    }
}
