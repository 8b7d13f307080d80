/// <summary>
/// Explains the promotion.
/// </summary>
public class ExtendPanel : UIPanel
{
    private static ExtendPanel m_instance = null;

    /// <summary>
    /// Null until the panel's Awake has run; afterwards it is the panel that woke last.
    /// </summary>
    public static ExtendPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
