/// <summary>
/// Shows a vestment of the player's balls.
/// </summary>
public class ChildShengYiPanel : UIPanel
{
    private static ChildShengYiPanel m_instance = null;

    public static ChildShengYiPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
