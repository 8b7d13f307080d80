/// <summary>
/// Changes a ball of the player.
/// </summary>
public class ModifyPanel : UIPanel
{
    private static ModifyPanel m_instance = null;

    public static ModifyPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
