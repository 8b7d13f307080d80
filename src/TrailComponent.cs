/*
 * Manages a ball's trail effect. InitTrail takes the trail object from SkinPoolMgr by the player's
 * loaded trail name, or instantiates that prefab, and parents it under this object. Update turns
 * the trail each frame to point against the ball's force direction, and Initialize returns the
 * object to the pool.
 */
using UnityEngine;

public class TrailComponent : MonoBehaviour 
{
    public RoomBall m_roomBall;
    /// <summary>
    /// Stays int.MaxValue when the player has no trail; otherwise it holds the trail's weight.
    /// </summary>
    public int m_nWearWeight = int.MaxValue;
    GameObject m_gObj;
    bool m_bActive;

    Vector3 m_v3Dir = Vector3.zero;

	// Use this for initialization
    public void Initialize()
	{
        m_nWearWeight = int.MaxValue;

        if (m_gObj != null)
        {
            SkinPoolMgr.Instance().Pool(m_gObj.name, m_gObj);
            m_gObj = null;
        }
	}

    public void InitTrail()
    {
        if (m_roomBall.RoomPlayer.Trail != null)
        {
            m_nWearWeight = m_roomBall.RoomPlayer.Trail.weight;
        }

        // Any previous object goes back to the pool before a new one is taken, so a ball holds at
        // most one trail object.
        if (m_gObj != null)
        {
            SkinPoolMgr.Instance().Pool(m_gObj.name, m_gObj);
            m_gObj = null;
        }

        if (m_roomBall.RoomPlayer.m_gobjLoadObjectTrail != null)
        {
            m_gObj = SkinPoolMgr.Instance().GetSkin(m_roomBall.RoomPlayer.m_gobjLoadObjectTrail.name);
        }

        if (m_gObj == null && m_roomBall.RoomPlayer.m_gobjLoadObjectTrail != null)
        {
            m_gObj = GameObject.Instantiate(m_roomBall.RoomPlayer.m_gobjLoadObjectTrail) as GameObject;
            // Named after the prefab so that Pool and GetSkin later use the same key.
            m_gObj.name = m_roomBall.RoomPlayer.m_gobjLoadObjectTrail.name;
        }

        SetSkin();
    }


    void SetSkin()
    {
        if (m_gObj != null)
        {
            // Assigning parent keeps the world transform, so the prefab's local scale is copied
            // back. The stored active flag is then applied, so a SetActive call made before
            // loading still holds.
            m_gObj.transform.parent = transform;
            m_gObj.transform.localPosition = Vector3.zero;
            m_gObj.transform.localScale = m_roomBall.RoomPlayer.m_gobjLoadObjectTrail.transform.localScale;
            m_gObj.SetActive(m_bActive);
            m_roomBall.CheckImageShow();
            m_roomBall.RefreshColor();
        }
    }

    void Update()
    {
        if (m_gObj == null)
        {
            return;
        }

        m_v3Dir.Set(-m_roomBall.CurrentForceDir.x, -m_roomBall.CurrentForceDir.y, 0);
        // Points local +x opposite the force: a force along +x gives the direction (-1,0,0), which
        // is a half turn.
        m_gObj.transform.rotation = Quaternion.FromToRotation(Vector3.right, m_v3Dir);
    }

    public void SetActive(bool bA)
    {
        // The flag is kept even when there is no object, so SetSkin can apply it later.
        m_bActive = bA;
        if (m_gObj == null)
        {
            return;
        }

        m_gObj.SetActive(m_bActive);
    }
}
