using UnityEngine;

/// <summary>
/// Team screen page (本战队信息) under ZDYulanPanel's bg/page.
/// </summary>
public class ZDInfoPanel : MonoBehaviour
{
    static ZDInfoPanel m_instance = null;

    public static ZDInfoPanel Instance()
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
