/*
 * Runs callbacks after a delay counted in game time (Time.deltaTime), once or repeatedly. AddTimer
 * stores each timer under a new id. Every frame, Update counts each timer down, and once one
 * reaches zero it rewinds a repeating timer or drops a one-shot before calling it back. Clear
 * drops a whole group by type. Instance stays null until Awake runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene component that calls back after a delay, once or repeatedly, counted in game time.
/// </summary>
public class Timer : MonoBehaviour
{
    public delegate void TimerCallBack();

    class TimerData
    {
        public float m_fTime;
        public float m_fLeftTime;
        public bool m_bRepeat;
        public TimerCallBack m_callBack;
        public eTimerType m_type;
    }

    private static Timer m_instance = null;

    private Dictionary<int, TimerData> m_dicTimer = new Dictionary<int, TimerData>();
    private int m_nIndex = 0;

    public static Timer Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Returns the timer's id.
    /// </summary>
    public int AddTimer(float fTime, bool bRepeat, TimerCallBack callBack, eTimerType type)
    {
        TimerData data = new TimerData();
        data.m_fTime = fTime;
        data.m_fLeftTime = fTime;
        data.m_bRepeat = bRepeat;
        data.m_callBack = callBack;
        data.m_type = type;
        // Ids start at 1 and only grow.
        m_dicTimer.Add(++m_nIndex, data);
        return m_nIndex;
    }

    public void Clear(eTimerType type)
    {
        foreach (var kv in new List<KeyValuePair<int, TimerData>>(m_dicTimer))
        {
            if (kv.Value.m_type == type)
            {
                m_dicTimer.Remove(kv.Key);
            }
        }
    }

    void Update()
    {
        // A callback may add or clear timers, so the due ones are walked on a copy.
        foreach (var kv in new List<KeyValuePair<int, TimerData>>(m_dicTimer))
        {
            // An earlier callback this frame may have cleared this timer.
            if (!m_dicTimer.ContainsKey(kv.Key))
            {
                continue;
            }
            TimerData data = kv.Value;
            data.m_fLeftTime -= Time.deltaTime;
            if (data.m_fLeftTime > 0f)
            {
                continue;
            }
            if (data.m_bRepeat)
            {
                // Adding the period keeps the overshoot: with period 1 and 0.2 left, a 0.3 frame
                // leaves -0.1, so the next call comes 0.9 later.
                data.m_fLeftTime += data.m_fTime;
            }
            else
            {
                m_dicTimer.Remove(kv.Key);
            }
            data.m_callBack();
        }
    }
}
