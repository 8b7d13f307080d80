/// <summary>
/// Shows a message to the player.
/// </summary>
public class BoxNoticePanel : UIPanel
{
    private static BoxNoticePanel m_instance = null;

    public static BoxNoticePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
