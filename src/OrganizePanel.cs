/// <summary>
/// Shows the teams of a room.
/// </summary>
public class OrganizePanel : UIPanel
{
    private static OrganizePanel m_instance = null;

    public static OrganizePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
