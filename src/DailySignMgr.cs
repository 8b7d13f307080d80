/// <summary>
/// The daily sign-in. The server sends no sign-in calendar here, so nothing waits to be signed.
/// </summary>
public class DailySignMgr
{
    private static DailySignMgr m_instance = null;

    public static DailySignMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new DailySignMgr();
        }
        return m_instance;
    }

    public bool NeedNotice()
    {
        return false;
    }
}
