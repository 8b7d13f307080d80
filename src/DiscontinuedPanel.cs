/// <summary>
/// Tells the player that the connection to the server is lost.
/// </summary>
public class DiscontinuedPanel : UIPanel
{
    private static DiscontinuedPanel m_instance = null;

    public static DiscontinuedPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
