/// <summary>
/// The seven-day activity.
/// </summary>
public class SevenLandPanel : UIPanel
{
    private static SevenLandPanel m_instance = null;

    public static SevenLandPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
