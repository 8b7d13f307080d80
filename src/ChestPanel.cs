/// <summary>
/// The random chests of the account. The server sends no chests here, so none is shown, can be
/// opened or unlocked.
/// </summary>
public class ChestPanel : UIPanel
{
    private static ChestPanel m_instance = null;

    public static ChestPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    public void ClearBox()
    {
    }

    public bool HasCanOpen()
    {
        return false;
    }

    public bool HasCanUnLock()
    {
        return false;
    }

    /// <summary>
    /// Resumes the count-down of a chest that is being opened.
    /// </summary>
    public void CheckNowOpening()
    {
    }
}
