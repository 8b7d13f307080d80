/*
 * Pools inactive GameObjects in first-in, first-out queues keyed by a string. Pool parents an
 * object under this manager and deactivates it. GetSkin hands back the oldest one for a key, still
 * inactive and still parented here, or null when none is queued. ClearPool destroys every queued
 * object but not those already handed out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using msg_class;

public class SkinPoolMgr : MonoBehaviour
{
    private static SkinPoolMgr m_instance;

    private Dictionary<string, Queue<GameObject>> m_dicSkinPool = new Dictionary<string, Queue<GameObject>>();

    public static SkinPoolMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void Pool(string key, GameObject obj)
    {
        // The queue for a key is created on first use.
        if (!m_dicSkinPool.ContainsKey(key))
        {
            m_dicSkinPool.Add(key, new Queue<GameObject>());
        }
        obj.transform.SetParent(this.transform);
        obj.SetActive(false);
        m_dicSkinPool[key].Enqueue(obj);
    }

    public GameObject GetSkin(string key)
    {
        if (m_dicSkinPool.ContainsKey(key) && m_dicSkinPool[key].Count > 0)
        {
            // The returned object is still inactive and parented here; the caller must activate
            // and reparent it.
            return m_dicSkinPool[key].Dequeue();
        }
        return null;
    }

    public void ClearPool()
    {
        foreach(KeyValuePair<string , Queue<GameObject>> pair in m_dicSkinPool)
        {
            while (pair.Value.Count > 0)
            {
                GameObject.Destroy(pair.Value.Dequeue());
            }
        }
        m_dicSkinPool.Clear();
    }
}
