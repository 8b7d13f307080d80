/// <summary>
/// The bag: the items the account holds.
/// </summary>
public class BagPanel : UIPanel
{
    private static BagPanel m_instance = null;

    public static BagPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
