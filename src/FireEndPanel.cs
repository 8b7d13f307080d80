/// <summary>
/// The ranking of a fire match.
/// </summary>
public class FireEndPanel : UIPanel
{
    private static FireEndPanel m_instance = null;

    public static FireEndPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
