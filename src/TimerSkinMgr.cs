/*
 * Provides a lazily created singleton, built by Instance on its first call, that maps skin ids to
 * uint start times. Entries are added or overwritten, read back with 0 for unknown ids, and
 * removed one at a time or all at once through CleanData.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerSkinMgr
{
    private static TimerSkinMgr m_instance;

    Dictionary<int, uint> m_dicTimerSkin = new Dictionary<int, uint>();

    public TimerSkinMgr()
    { }

    public static TimerSkinMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new TimerSkinMgr();
            m_instance.Awake();
        }

        return m_instance;
    }

    void Awake()
    {
    }

    public void CleanData()
    {
        m_dicTimerSkin.Clear();
    }

    public uint GetStartTime(int id)
    {
        // Returns 0 for an unknown id, so IsHasSkin is needed to tell a missing entry from a
        // stored 0.
        if (m_dicTimerSkin.ContainsKey(id))
        {
            return m_dicTimerSkin[id];
        }
        return 0;
    }

    public bool IsHasSkin(int id)
    {
        return m_dicTimerSkin.ContainsKey(id);
    }

    public void AddTimerSkin(int id, uint uTime)
    {
        if (m_dicTimerSkin.ContainsKey(id))
        {
            m_dicTimerSkin[id] = uTime;
        }
        else
        {
            m_dicTimerSkin.Add(id, uTime);
        }
    }

    public void UpdateTimerSkin(int id, uint uTime)
    {
        // Also moves the shared server timestamp forward when uTime is later, but never back. With
        // the clock at 100, uTime 120 sets it to 120, while uTime 90 leaves it unchanged.
        if (TimeSynchronization.ServerTimestamp < uTime)
        {
            TimeSynchronization.ServerTimestamp = uTime;
        }

        if (m_dicTimerSkin.ContainsKey(id))
        {
            m_dicTimerSkin[id] = uTime;
        }
        else
        {
            m_dicTimerSkin.Add(id, uTime);
        }
    }

    public void DelSkin(int id)
    {
        // Removing a missing id does nothing.
        if (m_dicTimerSkin.ContainsKey(id))
        {
            m_dicTimerSkin.Remove(id);
        }
    }
}
