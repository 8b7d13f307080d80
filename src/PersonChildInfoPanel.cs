/// <summary>
/// Shows the attributes of a ball.
/// </summary>
public class PersonChildInfoPanel : UIPanel
{
    private static PersonChildInfoPanel m_instance = null;

    public static PersonChildInfoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
