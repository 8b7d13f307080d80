using UnityEngine;

/// <summary>
/// The effects of the buffs on a ball (a speed skill, ...), as client effects.
/// </summary>
public class BuffComponent : MonoBehaviour
{
    public RoomBall m_roomBall;

    public void AddEffect(int nEffectID)
    {
        m_roomBall.AttachEffect(nEffectID, transform, Quaternion.identity, Vector3.one, Vector3.zero);
    }

    public void DelEffect(int nEffectID)
    {
        m_roomBall.m_clientEffectComponent.DelEffect(nEffectID);
    }
}
