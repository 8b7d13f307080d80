/// <summary>
/// Covers the screen while a match loads.
/// </summary>
public class GameLoadingPanel : UIPanel
{
    private static GameLoadingPanel m_instance = null;

    public static GameLoadingPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
