/// <summary>
/// The first top-up gift.
/// </summary>
public class FirstChargePanel : UIPanel
{
    private static FirstChargePanel m_instance = null;

    public static FirstChargePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
