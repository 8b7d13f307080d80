/// <summary>
/// Shows a new ball that the player got.
/// </summary>
public class ShowGetitemPanel : UIPanel
{
    private static ShowGetitemPanel m_instance = null;

    public static ShowGetitemPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
