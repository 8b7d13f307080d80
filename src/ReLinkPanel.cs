/// <summary>
/// Sets the account's id again.
/// </summary>
public class ReLinkPanel : UIPanel
{
    private static ReLinkPanel m_instance = null;

    public static ReLinkPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
