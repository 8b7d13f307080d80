/// <summary>
/// Tells the player that the room has closed.
/// </summary>
public class GradeChangePanel : UIPanel
{
    private static GradeChangePanel m_instance = null;

    public static GradeChangePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
