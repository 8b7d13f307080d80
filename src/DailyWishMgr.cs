/// <summary>
/// The daily wish. The server sends no wishes here, so none waits.
/// </summary>
public class DailyWishMgr
{
    private static DailyWishMgr m_instance = null;

    public static DailyWishMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new DailyWishMgr();
        }
        return m_instance;
    }

    public bool NeedNotice()
    {
        return false;
    }
}
