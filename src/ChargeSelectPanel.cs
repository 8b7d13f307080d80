/// <summary>
/// Picks how far a cash-out has gone.
/// </summary>
public class ChargeSelectPanel : UIPanel
{
    private static ChargeSelectPanel m_instance = null;

    public static ChargeSelectPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
