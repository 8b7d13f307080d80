/// <summary>
/// Asks the player to confirm a message.
/// </summary>
public class BoxConfirmPanel : UIPanel
{
    private static BoxConfirmPanel m_instance = null;

    public static BoxConfirmPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
