/// <summary>
/// The mailbox. The server sends no mail here, so none is new.
/// </summary>
public class MailMgr
{
    private static MailMgr m_instance = null;

    public static MailMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MailMgr();
        }
        return m_instance;
    }

    public bool HasNewMail()
    {
        return false;
    }
}
