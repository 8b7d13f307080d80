/// <summary>
/// Sets the account's signature.
/// </summary>
public class SetPersonInfoPanel : UIPanel
{
    private static SetPersonInfoPanel m_instance = null;

    public static SetPersonInfoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
