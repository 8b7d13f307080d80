/// <summary>
/// Exchanges items.
/// </summary>
public class ExchangePanel : UIPanel
{
    private static ExchangePanel m_instance = null;

    public static ExchangePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        // Kept for Instance(), which returns null until this panel has awoken.
        m_instance = this;
    }
}
