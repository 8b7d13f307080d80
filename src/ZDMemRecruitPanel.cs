/// <summary>
/// Recruit broadcast panel of the team leader, opened from ZDMemberPanel.
/// </summary>
public class ZDMemRecruitPanel : UIPanel
{
    private static ZDMemRecruitPanel m_instance = null;

    public static ZDMemRecruitPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
