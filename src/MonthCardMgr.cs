/// <summary>
/// The month card: a VIP reward each day while it lasts; the account's month card state is 1 while
/// today's reward waits.
/// </summary>
public class MonthCardMgr
{
    private static MonthCardMgr m_instance = null;

    public static MonthCardMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MonthCardMgr();
            }
            return m_instance;
        }
    }

    public bool HasRewardVip()
    {
        return AccountInfoMgr.Instance().m_attr.nMonthCardState == 1;
    }
}
