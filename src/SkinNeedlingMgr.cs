/*
 * Keeps active SkinNeedling objects by 16-bit ID and recycles removed ones through a list of
 * inactive objects. Create takes the first pooled object when there is one, else makes a new child
 * object, and registers it under the ID. Destroy and ClearAll deactivate objects, strip their
 * tracking components and return them to the pool. A reused object keeps its previous weight,
 * position and children, so callers set these after creating it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using msg_class;

public class SkinNeedlingMgr : MonoBehaviour
{
    private static SkinNeedlingMgr m_instance;

    private Dictionary<UInt16, SkinNeedling> m_dicSkinNeedlings = new Dictionary<UInt16, SkinNeedling>();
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
        // An ID already in use yields null, not the existing object, so callers must check the
        // result.
        if (m_dicSkinNeedlings.ContainsKey( nID ))
            return null;

        SkinNeedling sn = null;
        if (m_listPool.Count > 0)
        {
            sn = m_listPool[0];
            sn.gameObject.SetActive(true);
            sn.gameObject.tag = GameDefine.TAG_SKINNEEDLING;
            // Taken from the front; pooled objects keep the parent they were given when first
            // made.
            m_listPool.RemoveAt( 0 );
        }
        else
        {
            GameObject objSkinNeedling = new GameObject();
            objSkinNeedling.tag = GameDefine.TAG_SKINNEEDLING;
            objSkinNeedling.transform.SetParent( this.transform );
            sn = objSkinNeedling.AddComponent<SkinNeedling>();
        }

        sn.BallID = nID;

        m_dicSkinNeedlings.Add( sn.BallID , sn );

        return sn;
    }

    public void DestroySkinNeedling( UInt16 nID )
    {
        if (m_dicSkinNeedlings.ContainsKey( nID ))
        {
            // Deactivated rather than destroyed, so CreateSkinNeedling can reuse it.
            m_dicSkinNeedlings[nID].gameObject.SetActive(false);

			TrackPlayer trackPlayer = m_dicSkinNeedlings[nID].GetComponent<TrackPlayer> ();
			if (trackPlayer != null) {
                // Unity defers the component's removal to the end of the frame; only the component
                // goes, and the object stays pooled.
                GameObject.Destroy(trackPlayer);
			}

			TrackAcceleratePlayer trackAcceleratePlayer = m_dicSkinNeedlings[nID].GetComponent<TrackAcceleratePlayer> ();
			if (trackAcceleratePlayer != null) {
                GameObject.Destroy(trackAcceleratePlayer);
			}
            m_listPool.Add(m_dicSkinNeedlings[nID]);
            m_dicSkinNeedlings.Remove( nID );
        }
    }

    public SkinNeedling GetSkinNeedling( UInt16 uID )
    {
        if (m_dicSkinNeedlings.ContainsKey( uID ))
            return m_dicSkinNeedlings[uID];
        return null;
    }

    public Dictionary<UInt16 , SkinNeedling> GetAllSkinNeedling()
    {
        // The live dictionary, not a copy.
        return m_dicSkinNeedlings;
    }

    public void ClearAll()
    {
        // As in DestroySkinNeedling, tracking components are stripped from pooled objects here.
        foreach ( KeyValuePair<UInt16 , SkinNeedling> pair in m_dicSkinNeedlings )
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
        // Cleared only after the loop, because changing a Dictionary during foreach throws.
        m_dicSkinNeedlings.Clear();
    }
}
