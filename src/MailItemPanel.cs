/// <summary>
/// Shows one mail.
/// </summary>
public class MailItemPanel : UIPanel
{
    private static MailItemPanel m_instance = null;

    /// <summary>
    /// Returns null until Awake has run; a later panel's Awake replaces the stored one.
    /// </summary>
    public static MailItemPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
