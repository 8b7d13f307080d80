/// <summary>
/// The gold shop. Smallest form for the profile screens' gold button; the shop area owns this class.
/// </summary>
public class BuyGoldPanel : UIPanel
{
    static BuyGoldPanel m_instance;

    public static BuyGoldPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
