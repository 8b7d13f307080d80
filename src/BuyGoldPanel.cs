/// <summary>
/// The real-money top-up panel; billing is not rebuilt, so it only opens and closes.
/// </summary>
public class BuyGoldPanel : UIPanel
{
    private static BuyGoldPanel m_instance;

    public static BuyGoldPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
