/*
 * Keeps one registry of active balls keyed by ball ID and recycles ball objects through per-type
 * queues instead of destroying them. Awake sets the static instance and creates the two queues,
 * Start prefills the queue of the local player's ball type, and Update tops up the other queue by
 * one object per frame. CreateRoomBall draws from a queue or builds a new object, registers it and
 * raises a create event. DeleteRoomBall raises events around returning the ball to its queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RoomBallMgr : MonoBehaviour
{
    private static RoomBallMgr m_instance;
    public delegate void EventRoomPlayerCreate(ushort ballID, RoomPlayer rp);
    public EventRoomPlayerCreate m_eventRoomPlayerCreate;
    public delegate void EventRoomPlayerDestroyBefore(ushort ballID, ulong playerID);
    public EventRoomPlayerDestroyBefore m_eventRoomPlayerDestroyBefore;
    public delegate void EventRoomPlayerDestroyEnd(ushort ballID, ulong playerID);
    public EventRoomPlayerDestroyEnd m_eventRoomPlayerDestroyEnd;


    /// <summary>
    /// Active balls by ball ID; RoomPlayer looks its balls up here by ID every frame.
    /// </summary>
    private Dictionary<ushort, RoomBall> m_dicRoomBalls = new Dictionary<ushort, RoomBall>();
    /// <summary>
    /// Idle inactive balls, one queue per exact component type; only the MainRoomBall and RoomBall
    /// keys are ever added.
    /// </summary>
    private Dictionary<System.Type, Queue<RoomBall>> m_dicPool = new Dictionary<System.Type, Queue<RoomBall>>();

    public static RoomBallMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        // Instance() returns null until this Awake has run, so callers in other Awake methods may
        // see null.
        m_instance = this;

        m_dicPool.Add(typeof(MainRoomBall), new Queue<RoomBall>());
        m_dicPool.Add(typeof(RoomBall), new Queue<RoomBall>());
    }

    void Start()
    {
        // Fills only the MainRoomBall queue, to BALLPOOLSIZE objects; the RoomBall queue is filled
        // later by Update.
        InitFillPool();
    }

    public RoomBall CreateRoomBall(ushort ballID, RoomPlayer rp)
    {
        RoomBall ret = null;

        // Balls owned by the logged-in player use the MainRoomBall type, which Update moves each
        // frame; all others are plain RoomBall.
        if (rp.PlayerID == AccountInfoMgr.Instance().PlayerID)
        {
            ret = GetPoolBall(typeof(MainRoomBall));
            if (ret == null)
            {
                GameObject go = new GameObject();
                ret = go.AddComponent<MainRoomBall>();
            }
        }
        else
        {
            ret = GetPoolBall(typeof(RoomBall));
            if (ret == null)
            {
                GameObject go = new GameObject();
                ret = go.AddComponent<RoomBall>();
            }
        }

        ret.BallID = ballID;
        ret.RoomPlayer = rp;

        ret.gameObject.SetActive(true);

        // Dictionary.Add throws on a duplicate ID, so a ball ID must be deleted before it is
        // created again.
        m_dicRoomBalls.Add(ballID, ret);

        if (m_eventRoomPlayerCreate != null)
        {
            m_eventRoomPlayerCreate(ballID, rp);
        }

        return ret;
    }


    public RoomBall GetRoomBall(ushort ballID)
    {
        if (m_dicRoomBalls.ContainsKey(ballID))
        {
            return m_dicRoomBalls[ballID];
        }



        return null;
    }

    /// <summary>
    /// Returns a ball to its queue: detached, hidden, unowned and reset by Initialize so it can be
    /// handed out again.
    /// </summary>
    void PoolBall(RoomBall rb)
    {
        rb.transform.SetParent(null);
        rb.gameObject.SetActive(false);

        rb.RoomPlayer = null;

        rb.Initialize();

        // The queue is chosen by whether a MainRoomBall component is present, matching the type
        // requested in CreateRoomBall.
        if (rb.GetComponent<MainRoomBall>() != null)
        {
            m_dicPool[typeof(MainRoomBall)].Enqueue(rb);
        }
        else
        {
            m_dicPool[typeof(RoomBall)].Enqueue(rb);
        }
    }

    void UpdateFillPool()
    {
        // Adds at most one ball per call, so after a burst of creations the queue refills over
        // several frames.
        if (m_dicPool[typeof(RoomBall)].Count < GameDefine.BALLPOOLSIZE)
        {
            GameObject go = new GameObject();
            RoomBall rb = go.AddComponent<RoomBall>();

            PoolBall(rb);
        }
    }

    void InitFillPool()
    {
        for (int i = 0; i < GameDefine.BALLPOOLSIZE; ++i)
        {
            GameObject go = new GameObject();
            MainRoomBall rb = go.AddComponent<MainRoomBall>();

            PoolBall(rb);
        }
    }

    RoomBall GetPoolBall(System.Type t)
    {
        if (!m_dicPool.ContainsKey(t))
        {
            return null;
        }

        if(m_dicPool[t].Count == 0)
        {
            return null;
        }

        return m_dicPool[t].Dequeue();
    }



    public Dictionary<ushort, RoomBall> GetAllRoomBall()
    {
        return m_dicRoomBalls;
    }

    public void DeleteRoomBall(ushort ballID)
    {
        if (m_dicRoomBalls.ContainsKey(ballID))
        {
            RoomBall rb = m_dicRoomBalls[ballID];
            // The player ID is read first because PoolBall clears RoomPlayer, and both events need
            // it.
            ulong playerid = rb.RoomPlayer.PlayerID;

            if (m_eventRoomPlayerDestroyBefore != null)
            {
                m_eventRoomPlayerDestroyBefore(ballID, playerid);
            }


            // The before-event runs while the ball is still registered and active; the end-event
            // runs after it has left the registry.
            PoolBall(m_dicRoomBalls[ballID]);
            m_dicRoomBalls.Remove(ballID);

            if (m_eventRoomPlayerDestroyEnd != null)
            {
                m_eventRoomPlayerDestroyEnd(ballID, playerid);
            }
        }
    }

    public void DeleteRoomBallAll()
    {
        // Pools every ball without raising either destroy event; the dictionary is cleared only
        // after the loop because removing entries during foreach would throw.
        foreach (KeyValuePair<ushort, RoomBall> kvp in m_dicRoomBalls)
        {
            ushort id = kvp.Key;
            if (m_dicRoomBalls.ContainsKey(id))
            {
                PoolBall(m_dicRoomBalls[id]);
            }
        }

        m_dicRoomBalls.Clear();
    }

    public void ClearRoomBalls()
    {
        // Destroys the objects outright instead of pooling them, and raises no events.
        foreach (KeyValuePair<ushort, RoomBall> kvp in m_dicRoomBalls)
        {
            Destroy(kvp.Value.gameObject);
        }
        m_dicRoomBalls.Clear();
    }

    void Update()
    {

        foreach (KeyValuePair<ushort, RoomBall> kvp in m_dicRoomBalls)
        {
            // Exact type comparison, so only objects whose runtime type is MainRoomBall itself are
            // moved.
            if (kvp.Value.GetType() == typeof(MainRoomBall))
            {
                ((MainRoomBall)kvp.Value).Move();
            }
        }

        UpdateFillPool();
    }
}
