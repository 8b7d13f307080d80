/// <summary>
/// Reminds a guest to bind an account.
/// </summary>
public class GuestNoticePanel : UIPanel
{
    private static GuestNoticePanel m_instance = null;

    public static GuestNoticePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
