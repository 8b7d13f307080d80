/*
 * Creates, tracks and recycles Surprise objects keyed by ushort ID, using one shared pool because
 * each surprise picks its own random image. Creation takes the last pooled surprise and calls
 * Restart, or builds a new tagged child GameObject. Recovery disables the collider, deactivates
 * the object and appends it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurpriseMgr : MonoBehaviour {

    static SurpriseMgr m_instance;
    Dictionary<ushort,Surprise> m_dicSurprise = new Dictionary<ushort,Surprise>();
    /// <summary>
    /// Used as a stack: taking from the end keeps RemoveAt cheap.
    /// </summary>
    List<Surprise> m_listPool = new List<Surprise>();

    public static SurpriseMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
    public Surprise GetSurprise(ushort nID)
    {
        if(m_dicSurprise.ContainsKey(nID))
        {
            return m_dicSurprise[nID];
        }
        return null;
    }
    public Surprise CreateSurprise(ushort nID)
    {
        // A duplicate ID returns null and changes nothing.
        if (m_dicSurprise.ContainsKey(nID))
            return null;

    
        Surprise surprise = null;
        int nCount = m_listPool.Count;
        if (nCount>0)
        {
            surprise = m_listPool[nCount -1];
            surprise.gameObject.SetActive(true);
            surprise.gameObject.tag = GameDefine.TAG_SURPRISE;

            surprise.Restart();
            m_listPool.RemoveAt(nCount - 1);
        }
        else
        {

            GameObject obj = new GameObject();
            obj.tag = GameDefine.TAG_SURPRISE;
            obj.transform.SetParent(this.transform);

            surprise = obj.AddComponent<Surprise>();
        }
        surprise.BallID                                 = nID;

        m_dicSurprise.Add(surprise.BallID, surprise);
		
        return surprise;
    }

    public void DestroySurprise(ushort nID)
    {
        if (m_dicSurprise.ContainsKey(nID))
        {
            RecoverySurprise(m_dicSurprise[nID]);
            m_dicSurprise.Remove(nID);
        }
    }
    void RecoverySurprise(Surprise s)
    {
        s.DisablePhysics();
        s.gameObject.SetActive(false);
        m_listPool.Add(s);
    }
    public void ClearAll()
    {
        foreach (var kv in m_dicSurprise)
        {
            RecoverySurprise(kv.Value);
        }
        // Cleared after the loop because RecoverySurprise leaves the dictionary alone, and
        // removing entries inside the foreach would throw.
        m_dicSurprise.Clear();

    }
}
