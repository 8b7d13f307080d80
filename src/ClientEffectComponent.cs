/*
 * Spawns visual effects defined in a table under a given transform and tracks them by ID until
 * they expire or are removed. AddEffect looks up the effect's table row and loads its prefab
 * asynchronously; the load callback instantiates the prefab and records it. DelEffect destroys a
 * live record, or, when none is live yet, queues the ID in m_listWaitDel so the pending callback
 * throws its load away. Update counts down timed effects each frame, and Initialize destroys every
 * tracked effect and empties both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region 特效实例
public class ClientEffectIns
{
    public int m_nID;
    public GameObject m_objEffect;
    public bool m_bAutoEnd;
    public float m_fDestroyTime;    //销毁时间(s)
}
#endregion

public class ClientEffectComponent : MonoBehaviour
{
    #region 缓存
    public RoomBall m_roomBall;
    #endregion

    #region Mono函数
    void Start()
    {

    }
    #endregion

    public void Initialize()
    {
        for (int i = 0; i < m_listClientEffectIns.Count; ++i)
        {
            GameObject.Destroy(m_listClientEffectIns[i].m_objEffect);
        }
        m_listClientEffectIns.Clear();
        m_listWaitDel.Clear();
    }


    // Update is called once per frame
    void Update()
    {
        // An expired effect is removed and the index steps back, so the effects after it still
        // count down this frame.
        for(int i =0;i < m_listClientEffectIns.Count;++i)
        {
            // Effects whose table duration is zero or less are never counted down; they stay until
            // DelEffect or Initialize removes them.
            if(m_listClientEffectIns[i].m_bAutoEnd)
            {
                m_listClientEffectIns[i].m_fDestroyTime -= Time.deltaTime;
                if(m_listClientEffectIns[i].m_fDestroyTime <= 0)
                {
                    GameObject.Destroy(m_listClientEffectIns[i].m_objEffect);
                    m_listClientEffectIns.RemoveAt(i);
                    --i;
                }
            }
        }
    }
    
    #region 增删特效
    public void DelEffect(int nID)
    {
        // Only the first live record with this ID is destroyed. Returning straight after Remove
        // stops the foreach from going on over the changed list.
        foreach (var record in m_listClientEffectIns)
        {
            if (record.m_nID == nID)
            {
                GameObject.Destroy(record.m_objEffect);
                m_listClientEffectIns.Remove(record);
                return;
            }
        }

        // No live record means the load may still be in flight, so the ID is queued once for the
        // load callback to cancel.
        if (!m_listWaitDel.Contains(nID))
            m_listWaitDel.Add(nID);
    }

    public void AddEffect(int nID, Transform tfTag, Quaternion rotation, Vector3 scale, Vector3 position)
    {
        if (nID == 0)
            return;

        // A new request clears any earlier queued delete for this ID, so that delete cannot cancel
        // the new load.
        if (m_listWaitDel.Contains(nID))
            m_listWaitDel.Remove(nID);

        // Unknown IDs return here without loading or queuing anything.
        var colCell = Singleton<ProtoManager>.instance.ProtoClientEffectTable.get(nID);
        if (null == colCell)
            return;

        ResLoadMgr.Instance().LoadRes(colCell.prefab, BundleResType.BundleResType_Prefab,
            delegate (BundleRes br) {
                // 判断是否应该删除
                if (m_listWaitDel.Contains(nID))
                {
                    m_listWaitDel.Remove(nID);
                    return;
                }
                var objCur = Instantiate(br.m_resObj) as GameObject;
                // Passing false keeps local values, so the position, scale and rotation below are
                // relative to tfTag.
                objCur.transform.SetParent(tfTag, false);
                objCur.transform.localPosition = position;
                objCur.transform.localScale = scale;
                objCur.transform.localRotation = rotation;
                ClientEffectIns instance = new ClientEffectIns();
                instance.m_nID = nID;
                instance.m_objEffect = objCur;
                if (colCell.duration > 0) //自动计时器销毁
                {
                    instance.m_bAutoEnd = true;
                }
                else //不自动计时器销毁
                {
                    instance.m_bAutoEnd = false;
                }
                // The table duration is divided by 1000 and counted down against Time.deltaTime,
                // so a duration of 2500 gives 2.5 seconds of lifetime.
                instance.m_fDestroyTime = colCell.duration / 1000.0f;

                m_listClientEffectIns.Add(instance);
            });
    }

    #endregion
    
    #region data
    /// <summary>
    /// Live effects in creation order; Update and DelEffect both remove from it.
    /// </summary>
    List<ClientEffectIns> m_listClientEffectIns = new List<ClientEffectIns>();
    List<int> m_listWaitDel = new List<int>();   //异步装载时，需要接受删除命令的列表
    #endregion
}
