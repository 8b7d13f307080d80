/// <summary>
/// The ranking of the other dimension.
/// </summary>
public class FacescorePanel : UIPanel
{
    private static FacescorePanel m_instance = null;

    public static FacescorePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
