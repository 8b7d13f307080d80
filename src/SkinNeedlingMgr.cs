using UnityEngine;
using System;
using System.Collections.Generic;
using msg_class;

public class SkinNeedlingMgr : MonoBehaviour
{
    private static SkinNeedlingMgr m_instance;

    private Dictionary<UInt16, SkinNeedling> m_dicSkinNeedings = new Dictionary<UInt16, SkinNeedling>();
    private List<SkinNeedling> m_listPool = new List<SkinNeedling>();

    public static SkinNeedlingMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public SkinNeedling CreateSkinNeedling( UInt16 nID)
    {
        // A duplicate ID returns null rather than replacing the existing needle.
        if (m_dicSkinNeedings.ContainsKey( nID ))
            return null;

        SkinNeedling sn = null;
        if (m_listPool.Count > 0)
        {
            sn = m_listPool[0];
            sn.gameObject.SetActive(true);
            // The tag is restored on reuse from the pool.
            sn.gameObject.tag = GameDefine.TAG_SKINNEEDLING;
            m_listPool.RemoveAt( 0 );
        }
        else
        {
            GameObject objSkinNeedling = new GameObject();
            objSkinNeedling.tag = GameDefine.TAG_SKINNEEDLING;
            objSkinNeedling.transform.SetParent( this.transform );
            sn = objSkinNeedling.AddComponent<SkinNeedling>();
        }

        // Weight must be set after BallID, since the Weight setter folds the current BallID into
        // the weight.
        sn.BallID = nID;

        m_dicSkinNeedings.Add( sn.BallID , sn );

        return sn;
    }

    public void DestroySkinNeedling( UInt16 nID )
    {
        if (m_dicSkinNeedings.ContainsKey( nID ))
        {
            m_dicSkinNeedings[nID].gameObject.SetActive(false);

			// Tracking components are stripped so a reused needle does not keep following its old
			// target.
			TrackPlayer trackPlayer = m_dicSkinNeedings[nID].GetComponent<TrackPlayer> ();
			if (trackPlayer != null) {
                GameObject.Destroy(trackPlayer);
			}

			TrackAcceleratePlayer trackAcceleratePlayer = m_dicSkinNeedings[nID].GetComponent<TrackAcceleratePlayer> ();
			if (trackAcceleratePlayer != null) {
                GameObject.Destroy(trackAcceleratePlayer);
			}
            m_listPool.Add(m_dicSkinNeedings[nID]);
            m_dicSkinNeedings.Remove( nID );
        }
    }

    public SkinNeedling GetSkinNeeding( UInt16 uID )
    {
        if (m_dicSkinNeedings.ContainsKey( uID ))
            return m_dicSkinNeedings[uID];
        return null;
    }

    public Dictionary<UInt16 , SkinNeedling> GetAllSkinNeeding()
    {
        return m_dicSkinNeedings;
    }

    public void ClearAll()
    {
        // As in DestroySkinNeedling, tracking components are stripped from pooled objects here.
        foreach ( KeyValuePair<UInt16 , SkinNeedling> pair in m_dicSkinNeedings )
        {
            pair.Value.gameObject.SetActive(false);
			TrackPlayer trackPlayer = pair.Value.GetComponent<TrackPlayer> ();
			if (trackPlayer != null) {
                GameObject.Destroy(trackPlayer);
			}
			TrackAcceleratePlayer trackAcceleratePlayer = pair.Value.GetComponent<TrackAcceleratePlayer> ();
			if (trackAcceleratePlayer != null) {
                GameObject.Destroy(trackAcceleratePlayer);
			}
            m_listPool.Add( pair.Value );
        }
        m_dicSkinNeedings.Clear();
    }
}
