/// <summary>
/// Takes a reward code.
/// </summary>
public class ExchangeCodePanel : UIPanel
{
    private static ExchangeCodePanel m_instance = null;

    public static ExchangeCodePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
