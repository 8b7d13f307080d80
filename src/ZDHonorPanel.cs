using UnityEngine;

/// <summary>
/// Team screen page (本战队荣誉) under ZDYulanPanel's bg/page.
/// </summary>
public class ZDHonorPanel : MonoBehaviour
{
    static ZDHonorPanel m_instance = null;

    public static ZDHonorPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
    }
}
