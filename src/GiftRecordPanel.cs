/// <summary>
/// The record of gifts.
/// </summary>
public class GiftRecordPanel : UIPanel
{
    private static GiftRecordPanel m_instance = null;

    public static GiftRecordPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
