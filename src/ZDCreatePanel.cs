using UnityEngine;

/// <summary>
/// Team screen page (创建战队) under ZDYulanPanel's bg/page.
/// </summary>
public class ZDCreatePanel : MonoBehaviour
{
    static ZDCreatePanel m_instance = null;

    public static ZDCreatePanel Instance()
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
