/// <summary>
/// The rankings.
/// </summary>
public class RankPanel : UIPanel
{
    private static RankPanel m_instance = null;

    public static RankPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        // Each new panel replaces the static reference, so Instance returns the one that woke
        // last.
        m_instance = this;
    }
}
