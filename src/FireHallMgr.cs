/*
 * Unity component that stores activity entries by uID and reports which of them are running,
 * comparing their start and end with the synchronized server timestamp. AddData filters and stores
 * entries, then fires EventDataChange. The Check methods scan all stored entries to produce status
 * codes. A date string kept in PlayerPrefs lets Model0NeedGuide ask for a guide once per local
 * day. Server requests go to ServerMsgMgr, and exchange-log data goes to FireChangeRecordPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireHallMgr : MonoBehaviour
{
    //单件
    private static FireHallMgr m_instance = null;
    public delegate void EventDataChange();

    private string m_strGuide0 = string.Empty;

    /// <summary>
    /// Keyed by uID alone, so two entries with the same uID but different modes replace each other.
    /// </summary>
    private Dictionary<ushort, FireActivety> m_dicData = new Dictionary<ushort, FireActivety>();
    public EventDataChange      m_eventDataChange;

    public FireHallMgr()
    {
        
    }

    /// <summary>
    /// The instance is set only by Awake, which Unity calls when the component is created; with none
    /// in the scene yet, one is created on its own object.
    /// </summary>
    public static FireHallMgr Instance()
    {
        if (m_instance == null)
        {
            new GameObject("FireHallMgr").AddComponent<FireHallMgr>();
        }
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void Init()
    {
        // Init must run before Model0NeedGuide; until then the stored date is empty, so it never
        // matches today's date.
        m_strGuide0 = PlayerPrefs.GetString(GameDefine.KEY_GUIDEACTIVE0, string.Empty);
    }

    public void Reset()
    {
        m_dicData.Clear();
    }

    public void RequestFireData()
    {
        ServerMsgMgr.Instance().MoneyWarTime();
    }

    public void AddData(FireActivety fa)
    {
        // ROOMTYPE_SHENGCUN entries are forced active, and ROOMTYPE_HONGBAO entries return early
        // without being stored or firing the event. Other modes keep the bActive they arrived
        // with.
        if (fa.uModel == GameDefine.ROOMTYPE_SHENGCUN)
        {
            fa.bActive = true;
        }
        else if (fa.uModel == GameDefine.ROOMTYPE_HONGBAO)
        {
            return;
        }

        if (m_dicData.ContainsKey(fa.uID))
        {
            m_dicData[fa.uID] = fa;
        }
        else
        {
            m_dicData.Add(fa.uID, fa);
        }
        if (m_eventDataChange != null)
        {
            m_eventDataChange();
        }
    }

    public FireActivety GetDataWithModel(ushort uModel, ushort uID)
    {
        // A linear scan is used because the dictionary key is uID only and the mode must match
        // too; the result is null if nothing matches.
        foreach (KeyValuePair<ushort, FireActivety> item in m_dicData)
        {
            if (item.Value.uModel == uModel && item.Value.uID == uID)
                return item.Value; 
        }
        return null;
    }

    public Dictionary<ushort, FireActivety> GetAllData()
    {
        return m_dicData;
    }

    public FireActivety GetData( ushort uID)
    {
        if (m_dicData.ContainsKey(uID))
            return m_dicData[uID];
        return null;
    }

    public uint CheckSurvival()
    {
        uint uResult = 0;
        foreach (KeyValuePair<ushort, FireActivety> itr in m_dicData)
        {
            // The result is 0 when no ROOMTYPE_SHENGCUN entry is strictly inside its window, 2
            // when one is, and 1 when it spans 86399 or 86400 seconds. The loop never breaks, so
            // the last matching entry in enumeration order decides.
            if (itr.Value.uModel == GameDefine.ROOMTYPE_SHENGCUN && itr.Value.uStartTime < TimeSynchronization.ServerTimestamp && itr.Value.uEndTime > TimeSynchronization.ServerTimestamp)
            {
                uResult = 2;
                // The subtraction is unsigned. A span of 86400 gives 0, so 1 is set. A span of
                // 3600 gives 82800, so 2 stays. A span over 86400 wraps to a huge value, so 2
                // stays.
                if (86400 - (itr.Value.uEndTime - itr.Value.uStartTime) <= 1)
                {
                    uResult = 1;
                }
            }
        }
        return uResult;
    }

    public uint CheckFireHall()
    {
        uint uResult = 0;
        foreach (KeyValuePair<ushort, FireActivety> itr in m_dicData)
        {
            if (!itr.Value.bActive)
                continue;
            // Only active entries with model value 1 inside their window count. An id above 2
            // yields 3 and ends the scan at once. Otherwise the result is 2, or 1 for a span of
            // 86399 or 86400 seconds, and later matches overwrite earlier ones.
            if (itr.Value.uModel == 1 && itr.Value.uStartTime < TimeSynchronization.ServerTimestamp && itr.Value.uEndTime > TimeSynchronization.ServerTimestamp)
            {
                uResult = 2;
                if (itr.Value.uID > 2)
                {
                    uResult = 3;
                    break;
                }
                if (86400 - (itr.Value.uEndTime - itr.Value.uStartTime) <= 1)
                {
                    uResult = 1;
                }
            }
        }
        return uResult;
    }

    public bool CheckActiveFire()
    {
        foreach (KeyValuePair<ushort, FireActivety> itr in m_dicData)
        {
            if (!itr.Value.bActive)
                continue;
            // Returns true at the first active ROOMTYPE_SHENGCUN entry strictly inside its window.
            if (itr.Value.uModel == GameDefine.ROOMTYPE_SHENGCUN && itr.Value.uStartTime < TimeSynchronization.ServerTimestamp && itr.Value.uEndTime > TimeSynchronization.ServerTimestamp)
            {
                return true;
            }
        }
        return false;
    }


    System.DateTime GetTime(string timeStamp)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-nanosecond
        // ticks; 60 becomes 600000000 ticks, one minute after the local-time 1970 epoch.
        // long.Parse throws on non-digit input.
        long lTime = long.Parse(timeStamp + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

        System.TimeSpan toNow = (time - dtStart);
        // The inverse of GetTime: whole seconds since the local-time 1970 epoch, truncated to int.
        return (int)toNow.TotalSeconds;
    }

    public void SetGuide0(string strDate)
    {
        m_strGuide0 = strDate;
        // Kept in memory and in PlayerPrefs, so Init can reload it after a restart.
        PlayerPrefs.SetString(GameDefine.KEY_GUIDEACTIVE0, strDate);
    }

    public bool Model0NeedGuide()
    {
        // The entry searched for has mode ROOMTYPE_SHENGCUN and a uID of ten times that mode.
        FireActivety fa = GetDataWithModel(GameDefine.ROOMTYPE_SHENGCUN, (ushort)(GameDefine.ROOMTYPE_SHENGCUN * 10));
        if (null == fa)
            return false;

        System.DateTime dt = System.DateTime.Today;

        // The guide is needed while that entry runs and today's long date string, formatted by the
        // current culture, differs from the one saved by SetGuide0.
        string strDate = dt.ToLongDateString();
        if (fa.uStartTime < TimeSynchronization.ServerTimestamp && fa.uEndTime > TimeSynchronization.ServerTimestamp && strDate != m_strGuide0)
        {
            return true;
        }
        return false;
    }

    public void RequestFireChangeData()
    {
        ServerMsgMgr.Instance().RequestExchangeLog();
    }

    public void GetFireChangeData(List<FireChangeRecord> listFR)
    {
        // The records are handed straight to the panel and nothing is kept here.
        FireChangeRecordPanel.Instance().RefreshData(listFR);
    }

}
