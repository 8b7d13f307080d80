/// <summary>
/// The money bar shown over the chat screen.
/// </summary>
public class MoneyInfoPanel : UIPanel
{
    static MoneyInfoPanel m_instance;

    public static MoneyInfoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
