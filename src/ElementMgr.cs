/*
 * Keeps the kind of each created element by id so DestroyElement can send it back to the manager
 * that made it. CreateElement records an id only after its manager returns an element, so unknown
 * kinds and failed creations leave no entry.
 */
using System.Collections.Generic;
using msg_class;

/// <summary>
/// The map elements by id: creates each by its kind through the needle, pickup and spore managers, and
/// removes it through the same one.
/// </summary>
public class ElementMgr
{
    private static ElementMgr m_instance = null;

    private Dictionary<ushort, sbyte> m_dicElementType = new Dictionary<ushort, sbyte>();

    public static ElementMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ElementMgr();
        }
        return m_instance;
    }

    /// <summary>
    /// A spore's owner is unknown here, so it shows the plain spore image.
    /// </summary>
    public void CreateElement(element_data data)
    {
        if (data.type == GameDefine.ELEMENT_SKINNEEDLING)
        {
            SkinNeedling sn = SkinNeedlingMgr.Instance().CreateSkinNeedling(data.id);
            if (sn == null)
                return;
            sn.Weight = data.weight;
            sn.InitPosition(data.posx, data.posy);
        }
        else if (data.type == GameDefine.ELEMENT_SURPRISE)
        {
            Surprise sp = SurpriseMgr.Instance().CreateSurprise(data.id);
            if (sp == null)
                return;
            sp.Weight = data.weight;
            sp.InitPosition(data.posx, data.posy);
        }
        else if (data.type == GameDefine.ELEMENT_SPORE)
        {
            Spore spore = SporeMgr.Instance().CreateSpore(data.id, 0);
            if (spore == null)
                return;
            spore.Weight = data.weight;
            spore.InitPosition(data.posx, data.posy);
        }
        else
        {
            return;
        }
        // A repeated id overwrites its stored kind.
        m_dicElementType[data.id] = data.type;
    }

    public bool IsElement(ushort nID)
    {
        return m_dicElementType.ContainsKey(nID);
    }

    public void DestroyElement(ushort nID)
    {
        sbyte type;
        // An id that was never created, or was already destroyed, is ignored.
        if (!m_dicElementType.TryGetValue(nID, out type))
            return;
        // Only the three kinds are ever stored, so any kind here other than needle or surprise is
        // a spore.
        if (type == GameDefine.ELEMENT_SKINNEEDLING)
            SkinNeedlingMgr.Instance().DestroySkinNeedling(nID);
        else if (type == GameDefine.ELEMENT_SURPRISE)
            SurpriseMgr.Instance().DestroySurprise(nID);
        else
            SporeMgr.Instance().DestroySpore(nID);
        // Removed after the manager call, so IsElement turns false for this id.
        m_dicElementType.Remove(nID);
    }

    public void ClearAll()
    {
        // Only forgets the kinds; the elements themselves stay with their managers.
        m_dicElementType.Clear();
    }
}
