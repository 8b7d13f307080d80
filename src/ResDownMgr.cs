/// <summary>
/// Brings the game's resources up to date before login. There is no update server here, so the
/// resources are always current and loading ends at once.
/// </summary>
public class ResDownMgr
{
    private static ResDownMgr m_instance = null;

    public static ResDownMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ResDownMgr();
        }
        return m_instance;
    }

    /// <summary>
    /// Ends the Load state: a returning player logs in at once, others get the login screen.
    /// </summary>
    public void Init()
    {
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_FastLogin);
    }

    public void Reset()
    {
    }
}
