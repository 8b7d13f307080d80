/// <summary>
/// The settlement steps after a match: started at the end of a game, each step goes on to the next.
/// </summary>
public class ProceduresSettlementMgr
{
    private static ProceduresSettlementMgr m_instance = null;

    private bool m_bDoing = false;

    public static ProceduresSettlementMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ProceduresSettlementMgr();
        }
        return m_instance;
    }

    public void StartProcedures()
    {
        m_bDoing = true;
    }

    public bool IsDoing()
    {
        return m_bDoing;
    }

    // The season result is the last step.
    public void GoNext()
    {
        m_bDoing = false;
    }
}
