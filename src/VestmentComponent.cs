/*
 * Keeps one vestment skin object as a child of this object for the player of m_roomBall, taking it
 * from SkinPoolMgr and handing it back there when it is replaced or reset. InitVestment swaps in
 * the player's current skin and SetSkin places it. The shown state lives in m_bActive, so
 * SetActive can be called before any skin exists and still takes effect once SetSkin runs.
 */
using UnityEngine;

public class VestmentComponent : MonoBehaviour {

    public RoomBall m_roomBall;
    GameObject m_gObj;
    bool m_bActive;
    /// <summary>
    /// int.MaxValue stands while no vestment weight has been read; Initialize puts it back.
    /// </summary>
    public int m_nWearWeight = int.MaxValue;
	

	public void Initialize()
    {
        m_nWearWeight = int.MaxValue;
        if (m_gObj != null)
        {
            SkinPoolMgr.Instance().Pool(m_gObj.name, m_gObj);
            m_gObj = null;
        }
    }

    public void InitVestment()
    {
        if (m_roomBall.RoomPlayer.Vestment!=null)
        {
            m_nWearWeight = m_roomBall.RoomPlayer.Vestment.weight;

        }

        if (m_gObj!=null)
        {
            SkinPoolMgr.Instance().Pool(m_gObj.name, m_gObj);
            m_gObj = null;
        }

        if (m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin!=null)
        {
            m_gObj = SkinPoolMgr.Instance().GetSkin(m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin.name);

        }
        if (m_gObj == null && m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin != null)
        {
            m_gObj = Instantiate(m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin);
            // The clone takes the prefab's name because the pool files objects by name and GetSkin
            // looks them up by that same name.
            m_gObj.name = m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin.name;

        }


        SetSkin();
    }

    void SetSkin()
    {
        if (m_gObj!=null)
        {
            m_gObj.transform.parent = transform;
            m_gObj.transform.localPosition = Vector3.zero;
            // Scale is copied from the prefab because setting parent keeps the world scale rather
            // than the prefab's local one.
            m_gObj.transform.localScale = m_roomBall.RoomPlayer.m_gobjLoadObjectVestmentSkin.transform.localScale;
            m_gObj.SetActive(m_bActive);
            m_roomBall.CheckImageShow();
            m_roomBall.RefreshColor();
        }

    }




    public bool IsActive()
    {
        return m_bActive;
    }
    public void SetActive(bool bA)
    {
        m_bActive = bA;
        if (m_gObj==null)
        {
            return;
        }
        m_gObj.SetActive(m_bActive);
        m_roomBall.RefreshColor();
        


    }

    public void PlayAnim(string strAnim)
    {
        if (m_gObj == null || ! m_gObj.activeSelf)
        {
            return;
        }

        Animator anim = m_gObj.GetComponent<Animator>();
        if (anim != null)
        {
            anim.Play(strAnim);
        }

    }

    public Transform GetTransform()
    {
        if (m_gObj!=null)
        {
            return m_gObj.transform;
        }
        return null;
    }
}
