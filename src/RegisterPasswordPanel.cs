/// <summary>
/// Sets the password of a new account.
/// </summary>
public class RegisterPasswordPanel : UIPanel
{
    private static RegisterPasswordPanel m_instance = null;

    public static RegisterPasswordPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
