/// <summary>
/// Offers to come back to life in a match.
/// </summary>
public class RelivePanel : UIPanel
{
    private static RelivePanel m_instance = null;

    public static RelivePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
