/*
 * Tracks a daily reward event: a start/end time pair from the server and a map from reward ID to
 * claim state. Init seeds every table ID with state 0, and SetData and RefreshData overwrite
 * states from messages. The state queries compare server time, cut to whole days, with each
 * reward's day. A state of 0 means not yet claimed; any other value is treated as claimed. It is a
 * plain class created on the first Instance() call, and Reset drops the listeners of its two
 * events.
 */
using UnityEngine;
using System;
using msg_class;
using System.Collections.Generic;

public class SevenLandMgr
{
    /// <summary>
    /// 有领取状态改变
    /// </summary>
    public delegate void LandRewardStateChange();
    public LandRewardStateChange m_eventLandRewardStateChange;

    /// <summary>
    /// 获取到起止时间完成
    /// </summary>
    public delegate void GetActiveDate();
    public GetActiveDate m_eventGetActiveDate;

    private static SevenLandMgr m_instance;

    private UInt64 m_uStartTime;
    private UInt64 m_uEndTime;
    private UInt32 m_uResignMoney;
    public UInt32 ResignMoney { get { return m_uResignMoney; } set { m_uResignMoney = value; } }
    /// <summary>
    /// Reward ID to claim state; the ID doubles as the day number, with day 1 on the start date.
    /// </summary>
    private Dictionary<Int32 , Int32> m_dicData = new Dictionary<Int32, Int32>();
  
    public static SevenLandMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SevenLandMgr();
            m_instance.Awake();
        }
        return m_instance;
    }

    void Awake()
    {

    }

    public void Init()
    {
        m_dicData.Clear();
        Dictionary<int, Protosevenland> dic = Singleton<ProtoManager>.instance.ProtoSevenLandTable.get();
        foreach (KeyValuePair<int,Protosevenland> kv in dic)
        {
            // The entry under key 0 is skipped; Add would throw if two entries shared the same id.
            if (kv.Key == 0)
                continue;
            m_dicData.Add(kv.Value.id, 0);
        }
    }

    public void Reset()
    {
        m_eventLandRewardStateChange = null;
        m_eventGetActiveDate = null;
    }

    public void SetData(UInt64 uStart , UInt64 uEnd , List<sevenland_reward> list)
    {
        m_uStartTime = uStart;
        m_uEndTime = uEnd;
        // The date event fires before the states below are merged, so a listener reading states at
        // that moment sees the old ones.
        if ( m_eventGetActiveDate != null )
        {
            m_eventGetActiveDate();
        }
        foreach(sevenland_reward sr in list)
        {
            // IDs not seeded by Init are added, so states can arrive before Init.
            if (m_dicData.ContainsKey(sr.rewardid))
            {
                m_dicData[sr.rewardid] = sr.state;
            }
            else
            {
                m_dicData.Add(sr.rewardid , sr.state);
            }
        }
    }

    /// <summary>
    /// 检测当前是否在有效期内
    /// </summary>
    /// <returns></returns>
    public bool IsActiveTime()
    {
        // Both bounds are exclusive: a timestamp equal to the start or the end counts as inactive.
        if (TimeSynchronization.ServerTimestamp > m_uStartTime && TimeSynchronization.ServerTimestamp < m_uEndTime)
        {
            return true;
        }
        return false;
    }

    public string GetActiveTimeStamp()
    {
        DateTime dtStart = GameDefine.ConvertIntDatetime( m_uStartTime );
        DateTime dtEnd = GameDefine.ConvertIntDatetime( m_uEndTime );  
        // Renders both dates as year, month and day joined by 至, without zero padding.
        return dtStart.Year + "年" + dtStart.Month + "月" + dtStart.Day + "日至" + dtEnd.Year + "年" + dtEnd.Month + "月" + dtEnd.Day + "日";
    }

    public void RefreshData( Int16 id , Int16 state )
    {
        // Unknown IDs are ignored and raise no event; the Int16 id widens to the Int32 key.
        if (m_dicData.ContainsKey(id))
        {
            m_dicData[id] = state;
            if (m_eventLandRewardStateChange != null)
            {
                m_eventLandRewardStateChange();
            }
        }
    }

    public eSevenLandState GetLandState( Int32 id )
    {
        // IDs outside the map report not-yet-open.
        if (m_dicData.ContainsKey(id))
            return GetRealLandState(id);
        return eSevenLandState.eSevenLandState_not;
    }

    private eSevenLandState GetRealLandState( Int32 id )
    {
        DateTime dtNow = GameDefine.ConvertIntDatetime( TimeSynchronization.ServerTimestamp );
        // Subtracting TimeOfDay cuts both times to midnight, so only calendar days are compared.
        dtNow = dtNow - dtNow.TimeOfDay;
        DateTime dtStart = GameDefine.ConvertIntDatetime( m_uStartTime );
        dtStart = dtStart - dtStart.TimeOfDay;
        // Example: a start on day D and id 3 give D+2; on D+2 with state 0 the result is can,
        // after it pass or already, before it not.
        dtStart = dtStart.AddDays( id - 1 );

        eSevenLandState es = eSevenLandState.eSevenLandState_not;
        //当前时间大于奖励时间
        if ( dtNow > dtStart )
        {
            if (m_dicData[id] == 0)
            {
                es = eSevenLandState.eSevenLandState_pass;
            }
            else
            {
                es = eSevenLandState.eSevenLandState_already;
            }
        }//当前时间小于奖励时间
        else if (dtNow < dtStart)
        {
            es = eSevenLandState.eSevenLandState_not;
        }//当前时间等于奖励时间
        else
        {
            if (m_dicData[id] == 0)
            {
                es = eSevenLandState.eSevenLandState_can;
            }
            else
            {
                es = eSevenLandState.eSevenLandState_already;
            }
        }
        return es;
    }

    public bool HaveRewardCanGet()
    {
        if ( m_dicData.Count <= 0 )
        {
            return false;
        }

        DateTime dtNow = GameDefine.ConvertIntDatetime( TimeSynchronization.ServerTimestamp );
        DateTime dtStart = GameDefine.ConvertIntDatetime( m_uStartTime );
        // Today's day number counted from 1; a start on day D and today D+2 give 3.
        int nDateNow = (dtNow.Date - dtStart.Date).Days + 1;

        foreach(KeyValuePair<int , int> kv in m_dicData)
        {
            // Any unclaimed reward whose day has arrived counts, including past days that
            // GetLandState reports as pass.
            if ( kv.Key <= nDateNow )
            {
                if (kv.Value == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
} //SevenLandMgr
