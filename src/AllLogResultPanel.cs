/// <summary>
/// Shows the results of the login handling.
/// </summary>
public class AllLogResultPanel : UIPanel
{
    private static AllLogResultPanel m_instance = null;

    public static AllLogResultPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
