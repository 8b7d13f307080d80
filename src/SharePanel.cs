/// <summary>
/// Shares the game through a platform to invite friends.
/// </summary>
public class SharePanel : UIPanel
{
    private static SharePanel m_instance = null;

    public static SharePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void InviteShare()
    {
        SetEnable(true);
    }
}
