/*
 * InitHalo first hands any current halo back to SkinPoolMgr through Initialize. It then takes a
 * pooled copy of the player's halo template, or makes a new one. The copy is placed at the ball's
 * centre and the ball's colour is refreshed. If there is no template, the ball has no halo.
 */
using UnityEngine;

/// <summary>
/// The halo of a ball: a pooled copy of the player's halo template.
/// </summary>
public class HaloComponent : MonoBehaviour
{
    public RoomBall m_roomBall;
    GameObject m_gObj;

    public void InitHalo()
    {
        Initialize();
        GameObject template = m_roomBall.RoomPlayer.m_gobjLoadObjectHalo;
        if (template == null)
        {
            return;
        }
        m_gObj = SkinPoolMgr.Instance().GetSkin(template.name);
        if (m_gObj == null)
        {
            m_gObj = Instantiate(template);
            // The copy is named after the template so that Initialize pools it under the same key.
            m_gObj.name = template.name;
        }
        m_gObj.transform.parent = transform;
        m_gObj.transform.localPosition = Vector3.zero;
        m_gObj.transform.localScale = template.transform.localScale;
        m_gObj.SetActive(true);
        m_roomBall.RefreshColor();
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
