using System.Collections.Generic;

/// <summary>
/// Settings panel; keeps the team config that the server sent.
/// </summary>
public class SetUpPanel : UIPanel
{
    private static SetUpPanel m_instance = null;

    private List<SetUpData> m_listConfig = null;

    public static SetUpPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void SetConfigData(List<SetUpData> listData)
    {
        m_listConfig = listData;
    }

    public bool IsEnable()
    {
        return gameObject.activeSelf;
    }
}
