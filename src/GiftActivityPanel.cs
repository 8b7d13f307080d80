/// <summary>
/// The gift activity.
/// </summary>
public class GiftActivityPanel : UIPanel
{
    private static GiftActivityPanel m_instance = null;

    /// <summary>
    /// This returns null until Awake runs, and after that the panel that last awoke.
    /// </summary>
    public static GiftActivityPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
