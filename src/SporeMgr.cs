/*
 * Creates, tracks and recycles Spore objects keyed by their ushort ID. CreateSpore picks an image
 * name from the owner's spore skin, then either reuses an inactive spore queued for that image or
 * builds a new tagged child GameObject. DestroySpore and ClearAll disable, deactivate and enqueue
 * spores under their StrImageRes. Instance returns the component set in Awake, so it is null until
 * that Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SporeMgr : MonoBehaviour {
	
	static SporeMgr									m_instance;
    Dictionary<ushort, Spore>                       m_dicSpores = new Dictionary<ushort, Spore>();
    /// <summary>
    /// Inactive spores are grouped by image name, so a spore taken from a queue already carries the
    /// matching prefab child.
    /// </summary>
    Dictionary<string, Queue<Spore>>                m_dicPool = new Dictionary<string, Queue<Spore>>();

    public static SporeMgr Instance()
    {
        return m_instance;
    }


	void Awake()
	{
		m_instance = this;
	}

    public Spore CreateSpore(ushort nID, ulong uPlayerID)
    {
        // A duplicate ID yields null and leaves the existing spore untouched.
        if (m_dicSpores.ContainsKey(nID))
            return null;

        Spore spore = null;
        // This default image is used when the owner is unknown or has no skin of the spore type.
        string strImg = "spore";

        RoomPlayer player = RoomPlayerMgr.Instance().GetRoomPlayer(uPlayerID);
        if (player != null)
        {
            Protoskin skin = player.Spore;
            if (skin != null)
            {
                if (skin.type == (int)skin_type.skin_spore)
                {
                    strImg = skin.prefab;
                }
            }
        }


        if (m_dicPool.ContainsKey(strImg) && m_dicPool[strImg].Count>0)
        {
            spore = m_dicPool[strImg].Dequeue();
            spore.gameObject.SetActive(true);
            spore.gameObject.tag = GameDefine.TAG_SPORE;

            spore.Init();
        }
        else
        {
            GameObject obj = new GameObject();
            obj.tag = GameDefine.TAG_SPORE;
            obj.transform.SetParent(this.transform);

            spore                                        = obj.AddComponent<Spore>();
        }

		
        spore.BallID                                 = nID;
        spore.OwnerID                                = uPlayerID;
        spore.SetImage(strImg);

        m_dicSpores.Add(spore.BallID, spore);
		
        return spore;
    }

    public void DestroySpore(ushort nID)
    {
        if (m_dicSpores.ContainsKey(nID))
        {
            RecoverySpore(m_dicSpores[nID]);
            m_dicSpores.Remove(nID);
        }
    }

    void RecoverySpore(Spore s)
    {
        s.DisablePhysics();

        s.gameObject.SetActive(false);
        if(!m_dicPool.ContainsKey(s.StrImageRes))
        {
            m_dicPool.Add(s.StrImageRes,new Queue<Spore>());
        }
        m_dicPool[s.StrImageRes].Enqueue(s);
    }

    public void ClearAll()
    {
        foreach (var kv in m_dicSpores)
        {
            RecoverySpore(kv.Value);
        }
        m_dicSpores.Clear();
    }
}
