/// <summary>
/// The vestments.
/// </summary>
public class ShengYiPanel : UIPanel
{
    private static ShengYiPanel m_instance = null;

    public static ShengYiPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
