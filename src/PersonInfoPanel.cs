using UnityEngine;

/// <summary>
/// Your profile, a page of AccountInfoPanel.
/// </summary>
public class PersonInfoPanel : MonoBehaviour
{
    static PersonInfoPanel m_instance;

    public static PersonInfoPanel Instance()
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
