/// <summary>
/// The settings inside a match.
/// </summary>
public class InnerSetPanel : UIPanel
{
    private static InnerSetPanel m_instance = null;

    public static InnerSetPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
