/// <summary>
/// The gift ranking.
/// </summary>
public class GiftRankingPanel : UIPanel
{
    private static GiftRankingPanel m_instance = null;

    /// <summary>
    /// This is null before Awake, and after that the most recently awoken panel.
    /// </summary>
    public static GiftRankingPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
