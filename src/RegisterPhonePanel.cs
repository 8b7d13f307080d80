/// <summary>
/// Checks the phone of a new account.
/// </summary>
public class RegisterPhonePanel : UIPanel
{
    private static RegisterPhonePanel m_instance = null;

    public static RegisterPhonePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
