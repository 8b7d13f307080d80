/// <summary>
/// The month card.
/// </summary>
public class MonthCardPanel : UIPanel
{
    private static MonthCardPanel m_instance = null;

    /// <summary>
    /// Gives null before Awake runs; after that, the panel whose Awake ran last.
    /// </summary>
    public static MonthCardPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
