/// <summary>
/// Wrapper of the platform SDK that signs a player in through a channel, and the channel this
/// build is published on. This build has no platform SDK (AppConst.eType_SDK is eType_NoSDK), so a
/// platform sign-in never completes.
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

    /// <summary>
    /// Whether this is the game's own package rather than a channel's; it is not.
    /// </summary>
    public bool SelfPackage
    {
        get { return false; }
    }

    public string GetChannelID()
    {
        return m_strChannelID;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Starts a platform sign-in; with no platform SDK it never answers.
    /// </summary>
    public void Login()
    {
    }

    public void LoginOut()
    {
    }
}
