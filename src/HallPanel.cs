/// <summary>
/// The hall screen. Smallest form for AccountInfoPanel's return button; the hall area owns this class.
/// </summary>
public class HallPanel : UIPanel
{
    static HallPanel m_instance;

    public static HallPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
