/// <summary>
/// The results of a match.
/// </summary>
public class EndPanel : UIPanel
{
    private static EndPanel m_instance = null;

    public static EndPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
