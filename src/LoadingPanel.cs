/// <summary>
/// Covers the screen while the game loads.
/// </summary>
public class LoadingPanel : UIPanel
{
    private static LoadingPanel m_instance = null;

    public static LoadingPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
