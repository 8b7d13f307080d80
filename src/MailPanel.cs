/// <summary>
/// The mailbox.
/// </summary>
public class MailPanel : UIPanel
{
    private static MailPanel m_instance = null;

    /// <summary>
    /// Null until Awake runs; after that, the panel whose Awake ran last.
    /// </summary>
    public static MailPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
