/// <summary>
/// Tells of the promotion.
/// </summary>
public class InviteNotice : UIPanel
{
    private static InviteNotice m_instance = null;

    public static InviteNotice Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
