using UnityEngine;

/// <summary>
/// Scene component that moves the camera with the centre of the followed player.
/// </summary>
public class CameraMgr : MonoBehaviour
{
    private static CameraMgr m_instance;

    private bool m_bTrack = false;
    private ulong m_uPlayerID = 0;

    public static CameraMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Follows the player of that id, or the main player when none is given.
    /// </summary>
    public void SetTrackMainPlayer(bool bTrack, ulong uPlayerID = 0)
    {
        m_bTrack = bTrack;
        m_uPlayerID = uPlayerID;
    }

    public void Reset()
    {
        m_bTrack = false;
        m_uPlayerID = 0;
        transform.position = new Vector3(0, 0, transform.position.z);
    }

    void LateUpdate()
    {
        if (!m_bTrack)
        {
            return;
        }
        RoomPlayer rp = m_uPlayerID != 0 ? RoomPlayerMgr.Instance().GetRoomPlayer(m_uPlayerID) : RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (rp != null)
        {
            transform.position = new Vector3(rp.Center.x, rp.Center.y, transform.position.z);
        }
    }
}
