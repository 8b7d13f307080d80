/// <summary>
/// The screen of a player who watches a match.
/// </summary>
public class ObserverPanel : UIPanel
{
    private static ObserverPanel m_instance = null;

    public static ObserverPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
