/// <summary>
/// Covers the screen while the room connection is made again.
/// </summary>
public class ReconnectPanel : UIPanel
{
    private static ReconnectPanel m_instance = null;

    public static ReconnectPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
