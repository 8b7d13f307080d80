/// <summary>
/// The feast activity.
/// </summary>
public class FeastActivityPanel : UIPanel
{
    private static FeastActivityPanel m_instance = null;

    public static FeastActivityPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
