/// <summary>
/// Team management panel (the leader's member operations), opened from ZDMemberPanel.
/// </summary>
public class ZDMemberOperPanel : UIPanel
{
    private static ZDMemberOperPanel m_instance = null;

    public static ZDMemberOperPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
