/// <summary>
/// Wrapper of the usage statistics SDK, which is not part of this build: nothing is reported.
/// </summary>
public class UmengStatistics
{
    private static UmengStatistics m_instance = null;

    public static UmengStatistics Instance()
    {
        if (m_instance == null)
        {
            m_instance = new UmengStatistics();
        }
        return m_instance;
    }

    public void Init()
    {
    }
}
