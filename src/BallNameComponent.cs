using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name bar over a ball: a copy of the player's name template showing the name and the lives.
/// </summary>
public class BallNameComponent : MonoBehaviour
{
    public RoomBall m_roomBall;
    GameObject m_gObj;

    /// <summary>
    /// Takes a copy of the player's name template the first time.
    /// </summary>
    public void Init()
    {
        if (m_gObj == null && m_roomBall.RoomPlayer.m_gobjLoadObjectName != null)
        {
            m_gObj = Instantiate(m_roomBall.RoomPlayer.m_gobjLoadObjectName);
            m_gObj.transform.SetParent(transform, false);
            m_gObj.SetActive(true);
        }
    }

    public void SetRoomName(string strName)
    {
        if (m_gObj != null)
        {
            m_gObj.transform.Find("Name").GetComponent<Text>().text = strName;
        }
    }

    public void SetXin(short sLifes, bool bAdd)
    {
        if (m_gObj != null)
        {
            m_gObj.transform.Find("Xin").GetComponent<Text>().text = sLifes.ToString();
        }
    }

    public void Initialize()
    {
        if (m_gObj != null)
        {
            Destroy(m_gObj);
            m_gObj = null;
        }
    }
}
