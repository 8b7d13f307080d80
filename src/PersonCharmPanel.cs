using UnityEngine;

/// <summary>
/// Your charm ranking, a page of AccountInfoPanel.
/// </summary>
public class PersonCharmPanel : MonoBehaviour
{
    static PersonCharmPanel m_instance;

    public static PersonCharmPanel Instance()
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
