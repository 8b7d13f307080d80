using UnityEngine;

/// <summary>
/// Your match statistics, a page of AccountInfoPanel.
/// </summary>
public class GameInfoPanel : MonoBehaviour
{
    static GameInfoPanel m_instance;

    public static GameInfoPanel Instance()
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
