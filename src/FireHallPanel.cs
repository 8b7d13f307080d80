/// <summary>
/// The timed modes screen; opened on the mode that the hall button picks (0 survival, 1 fire hall).
/// </summary>
public class FireHallPanel : UIPanel
{
    private static FireHallPanel m_instance;

    private int m_nModel;

    public static FireHallPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void RefreshData(int nModel)
    {
        m_nModel = nModel;
        SetEnable(true);
    }
}
