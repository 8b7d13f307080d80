/// <summary>
/// The friends screen; LastOpenName is the panel it was opened from.
/// </summary>
public class RelationPanel : UIPanel
{
    static RelationPanel m_instance;

    string m_strLastOpenName;

    public static RelationPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public string LastOpenName
    {
        set
        {
            m_strLastOpenName = value;
        }
    }
}
