using UnityEngine;

/// <summary>
/// Gives a gift to a player, opened over the panel that asked.
/// </summary>
public class GiveGiftPanel : MonoBehaviour
{
    static GiveGiftPanel m_instance;

    Transform m_tfCaller;
    ulong m_uTargetID;

    public static GiveGiftPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void SetEnable(bool bEnable, Transform tfCaller, ulong uTargetID)
    {
        m_tfCaller = tfCaller;
        m_uTargetID = uTargetID;
        gameObject.SetActive(bEnable);
    }
}
