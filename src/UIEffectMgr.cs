using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts UI effects under a parent and removes them by id. An effect is an object named after its id.
/// </summary>
public class UIEffectMgr
{
    public delegate void EffectCallBack();

    private static UIEffectMgr m_instance = null;

    private Dictionary<ulong, GameObject> m_dicEffect = new Dictionary<ulong, GameObject>();
    private ulong m_uIndex = 0;

    public static UIEffectMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new UIEffectMgr();
        }
        return m_instance;
    }

    public ulong AddEffect(int nEffectID, Transform tfParent, Vector3 scale, Vector3 pos)
    {
        return AddEffect(nEffectID, tfParent, scale, pos, null);
    }

    public ulong AddEffect(UIEffectType type, Transform tfParent, Vector3 scale, Vector3 pos, EffectCallBack callBack)
    {
        return AddEffect((int)type, tfParent, scale, pos, callBack);
    }

    /// <summary>
    /// Returns the id for DelEffect; the callback runs once the effect is in place.
    /// </summary>
    public ulong AddEffect(int nEffectID, Transform tfParent, Vector3 scale, Vector3 pos, EffectCallBack callBack)
    {
        GameObject go = new GameObject(nEffectID.ToString());
        go.transform.SetParent(tfParent, false);
        go.transform.localScale = scale;
        go.transform.localPosition = pos;
        m_dicEffect.Add(++m_uIndex, go);
        if (callBack != null)
        {
            callBack();
        }
        return m_uIndex;
    }

    public void DelEffect(ulong uID)
    {
        GameObject go;
        if (m_dicEffect.TryGetValue(uID, out go))
        {
            GameObject.Destroy(go);
            m_dicEffect.Remove(uID);
        }
    }
}
