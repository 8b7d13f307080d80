/// <summary>
/// Knows which config tables are loaded; GetConfigMember() is null until ProtoManager has loaded them.
/// </summary>
public class ConfigMgr
{
    private static ConfigMgr m_instance = null;

    private string[] m_arrConfigMember = null;

    public static ConfigMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ConfigMgr();
        }
        return m_instance;
    }

    public string[] GetConfigMember()
    {
        return m_arrConfigMember;
    }

    public void SetConfigMember(string[] arrMember)
    {
        m_arrConfigMember = arrMember;
    }
}
