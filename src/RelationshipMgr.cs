/// <summary>
/// The invitation codes between players. The server sends no invitations here, so none is new.
/// </summary>
public class RelationshipMgr
{
    private static RelationshipMgr m_instance = null;

    public static RelationshipMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new RelationshipMgr();
        }
        return m_instance;
    }

    public bool CheckNew()
    {
        return false;
    }
}
