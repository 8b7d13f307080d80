/// <summary>
/// Your team (ZD). Smallest form for the chat screen; the team area owns this class.
/// </summary>
public class ZDMgr
{
    private static ZDMgr m_instance = null;

    // 战队ID, 0: 没有战队
    private ulong m_uMyID = 0;

    public static ZDMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ZDMgr();
        }
        return m_instance;
    }

    public ulong GetMyID()
    {
        return m_uMyID;
    }
}
