/*
 * Keeps static clock and delay values. Server time is stored as a base plus the local realtime
 * clock, so reads keep advancing between server messages.
 */
using UnityEngine;

public class TimeSynchronization
{
    static float m_fOffset;

    static float m_fLastPairTime;
    static ulong m_uTime = 0;
    static float m_fLogTime;

    public delegate void EventRoomDelay(float fDelay);
    public static EventRoomDelay m_eventRoomDelay;
    static float m_fRoomDelay;

    public static float ServerTime
    {
        get
        {
            // For example, setting 1000 at realtime 10 stores an offset of 990, and a read at
            // realtime 12.5 then gives 1002.5.
            return m_fOffset + Time.realtimeSinceStartup;
        }
        set
        {
            m_fOffset = value - Time.realtimeSinceStartup;
        }
    }


    //最后一次有延时的时间
    public static float LastPairTime
    {
        get
        {
            return m_fLastPairTime;
        }
        set
        {
            m_fLastPairTime = value;
        }
    }

    /// <summary>
    /// 服务器时间
    /// </summary>
    public static ulong ServerTimestamp
    {
        get
        {
            // The cast truncates elapsed seconds: set to 5000 at realtime 3.0, a read at 5.7
            // returns 5002.
            return m_uTime + (ulong)(Time.realtimeSinceStartup - m_fLogTime);
        }
        set
        {
            m_uTime = value;
            m_fLogTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 房间延时
    /// </summary>
    public static float RoomDelay
    {
        get
        {
            return m_fRoomDelay;
        }
        set
        {
            // Every assignment raises m_eventRoomDelay with the new value, even if the value is
            // unchanged.
            m_fRoomDelay = value;
            if (m_eventRoomDelay != null)
            {
                m_eventRoomDelay(m_fRoomDelay);
            }
        }
    }

    public static void Clear()
    {
        // Drops every subscriber, including any TimeDelay added by TestDelayMgr.InitCallBack.
        m_eventRoomDelay = null;
    }
}
