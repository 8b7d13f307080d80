/*
 * Puts the owner player's base image under this ball. InitDefault first hands any earlier copy
 * back to SkinPoolMgr, then takes a pooled copy keyed by the template's name or makes a new one.
 */
using UnityEngine;

/// <summary>
/// The base image of a ball: a pooled copy of the player's base image template.
/// </summary>
public class DefaultSkinComponent : MonoBehaviour
{
    public RoomBall m_roomBall;
    GameObject m_gObj;
    bool m_bActive = true;

    public void InitDefault()
    {
        Initialize();
        GameObject template = m_roomBall.RoomPlayer.m_gObjLoadObjectDefaultSkin;
        if (template == null)
        {
            return;
        }
        m_gObj = SkinPoolMgr.Instance().GetSkin(template.name);
        if (m_gObj == null)
        {
            m_gObj = Instantiate(template);
            // Naming the clone after the template lets Initialize pool it under the same key that
            // GetSkin looks up.
            m_gObj.name = template.name;
        }
        m_gObj.transform.parent = transform;
        m_gObj.transform.localPosition = Vector3.zero;
        m_gObj.transform.localScale = template.transform.localScale;
        m_gObj.SetActive(m_bActive);
        m_roomBall.CheckImageShow();
        m_roomBall.RefreshColor();
    }

    public void SetActive(bool bA)
    {
        // Kept so that a visibility set before the image exists still applies once InitDefault
        // creates it.
        m_bActive = bA;
        if (m_gObj != null)
        {
            m_gObj.SetActive(m_bActive);
        }
    }

    public void Initialize()
    {
        if (m_gObj != null)
        {
            SkinPoolMgr.Instance().Pool(m_gObj.name, m_gObj);
            m_gObj = null;
        }
    }
}
