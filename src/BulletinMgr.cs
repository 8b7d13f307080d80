/// <summary>
/// Shows the server's bulletins on entering the hall and tells when they are done.
/// </summary>
public class BulletinMgr
{
    private static BulletinMgr m_instance = null;

    public delegate void EventBulletinEnd();
    public EventBulletinEnd m_eventBulletinEnd;

    public static BulletinMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new BulletinMgr();
        }
        return m_instance;
    }

    /// <summary>
    /// The server sends no bulletins here, so they end at once.
    /// </summary>
    public void StartBulletin()
    {
        if (m_eventBulletinEnd != null)
        {
            m_eventBulletinEnd();
        }
    }
}
