/// <summary>
/// Shows a skin of the player's balls.
/// </summary>
public class ChildPifuPanel : UIPanel
{
    private static ChildPifuPanel m_instance = null;

    public static ChildPifuPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
