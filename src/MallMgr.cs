/*
 * The first call to Instance reads the mall table and builds lookups: item id to mall id, and
 * lists of the mall ids whose time-limit, discount or out-of-print value is nonzero. The query
 * methods read only these built collections and never read the table again.
 */
using System.Collections.Generic;

/// <summary>
/// What the mall sells, by item id, and the mall goods on a time limit, a discount or out of print,
/// as the mall table sets them.
/// </summary>
public class MallMgr
{
    private static MallMgr m_instance = null;

    private Dictionary<int, int> m_dicMallID = new Dictionary<int, int>();
    private List<int> m_listTimeLimit = new List<int>();
    private List<int> m_listDiscount = new List<int>();
    private List<int> m_listOutPrint = new List<int>();

    public static MallMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MallMgr();
            foreach (var i in Singleton<ProtoManager>.instance.ProtoMallTable.get())
            {
                // If two rows share an item id, the row read last wins.
                m_instance.m_dicMallID[i.Value.itemid] = i.Key;
                if (i.Value.timelimit != 0) m_instance.m_listTimeLimit.Add(i.Key);
                if (i.Value.discount != 0) m_instance.m_listDiscount.Add(i.Key);
                if (i.Value.outprint != 0) m_instance.m_listOutPrint.Add(i.Key);
            }
        }
        return m_instance;
    }

    public bool IsHasSkin(int nItemID)
    {
        return m_dicMallID.ContainsKey(nItemID);
    }

    public int GetMallIDWithItemID(int nItemID)
    {
        int nMallID;
        m_dicMallID.TryGetValue(nItemID, out nMallID);
        // An unknown item gives 0, the default int, so call IsHasSkin first to tell it apart.
        return nMallID;
    }

    public bool IsTimeLimitAndValued(int nMallID)
    {
        return m_listTimeLimit.Contains(nMallID);
    }

    public bool IsDiscountValued(int nMallID)
    {
        return m_listDiscount.Contains(nMallID);
    }

    public bool IsOutPrint(int nMallID)
    {
        return m_listOutPrint.Contains(nMallID);
    }

    /// <summary>
    /// True when any row is time-limited, not only one particular item.
    /// </summary>
    public bool CheckLimitTimeNotice()
    {
        return m_listTimeLimit.Count > 0;
    }

    public bool CheckDiscountTimeNotice()
    {
        return m_listDiscount.Count > 0;
    }
}
