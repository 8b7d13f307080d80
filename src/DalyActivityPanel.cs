/// <summary>
/// The daily activity panel; it only opens and closes here.
/// </summary>
public class DalyActivityPanel : UIPanel
{
    private static DalyActivityPanel m_instance;

    public static DalyActivityPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
