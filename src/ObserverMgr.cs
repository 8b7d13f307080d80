/// <summary>
/// Watching a match: whether this client only observes, whom, and how many observe.
/// </summary>
public class ObserverMgr
{
    /// <summary>
    /// The one shared instance, created by Instance on its first call; the same object is returned
    /// afterwards and is never replaced here.
    /// </summary>
    private static ObserverMgr m_instance = null;

    /// <summary>
    /// These three values start as 0, false and 0, and the setters below store any value as given,
    /// without checks.
    /// </summary>
    private ulong m_uObservedID = 0;
    private bool m_bInObserver = false;
    private int m_nObserversNum = 0;

    public static ObserverMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ObserverMgr();
        }
        return m_instance;
    }

    public ulong ObservedID
    {
        get { return m_uObservedID; }
        set { m_uObservedID = value; }
    }

    public bool InObserver
    {
        get { return m_bInObserver; }
        set { m_bInObserver = value; }
    }

    public int ObserversNum
    {
        get { return m_nObserversNum; }
        set { m_nObserversNum = value; }
    }
}
