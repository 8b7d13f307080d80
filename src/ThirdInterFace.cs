/// <summary>
/// The platform SDK's wrapper: here only the channel this build is published on.
/// </summary>
public class ThirdInterFace
{
    private static ThirdInterFace m_instance = null;

    // 渠道号
    private string m_strChannelID = "1001";

    public static ThirdInterFace Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ThirdInterFace();
        }
        return m_instance;
    }

    public string GetChannelID()
    {
        return m_strChannelID;
    }
}
