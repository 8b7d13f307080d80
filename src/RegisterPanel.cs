/// <summary>
/// Registers an account.
/// </summary>
public class RegisterPanel : UIPanel
{
    private static RegisterPanel m_instance = null;

    public static RegisterPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        // Set on wake, so Instance returns null until the panel has woken once.
        m_instance = this;
    }
}
