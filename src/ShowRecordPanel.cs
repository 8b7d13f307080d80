/// <summary>
/// Shows the details of a match's record.
/// </summary>
public class ShowRecordPanel : UIPanel
{
    private static ShowRecordPanel m_instance = null;

    public static ShowRecordPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
