/// <summary>
/// Picks a head icon.
/// </summary>
public class SelectHeadIconPanel : UIPanel
{
    private static SelectHeadIconPanel m_instance = null;

    public static SelectHeadIconPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
