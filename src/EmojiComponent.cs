using UnityEngine;

/// <summary>
/// Shows an emoji over a ball, as the client effect of that id.
/// </summary>
public class EmojiComponent : MonoBehaviour
{
    public RoomBall m_roomBall;

    public void DoEmoji(int nID)
    {
        m_roomBall.AttachEffect(nID, transform, Quaternion.identity, Vector3.one, Vector3.zero);
    }
}
