using System.Collections.Generic;

/// <summary>
/// The account's bag: item id to count, as the server last reported it.
/// </summary>
public class ItemsMgr
{
    private static ItemsMgr m_instance = null;

    private Dictionary<int, int> m_dicItems = new Dictionary<int, int>();

    public static ItemsMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ItemsMgr();
        }
        return m_instance;
    }

    public void SetItemCount(int nID, int nNum)
    {
        m_dicItems[nID] = nNum;
    }

    public int GetItemCount(int nID)
    {
        int nNum;
        m_dicItems.TryGetValue(nID, out nNum);
        return nNum;
    }

    public Protoitem GetItemData(int nID)
    {
        return Singleton<ProtoManager>.instance.ProtoItemTable.get(nID);
    }

    /// <summary>
    /// The fragments of that kind held in the number that makes one piece.
    /// </summary>
    public List<int> GetCanSynthesisWithType(int nType)
    {
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, int> kv in m_dicItems)
        {
            Protoitem data = GetItemData(kv.Key);
            if (data != null && data.type == nType && data.synthesisnum > 0 && kv.Value >= data.synthesisnum)
            {
                list.Add(kv.Key);
            }
        }
        return list;
    }

    /// <summary>
    /// The items of that kind held that can evolve now.
    /// </summary>
    public List<int> GetCanEvolutionWithType(int nType)
    {
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, int> kv in m_dicItems)
        {
            Protoitem data = GetItemData(kv.Key);
            if (data != null && data.type == nType && kv.Value > 0 && EvolutionMgr.Instance().CanEvolution(kv.Key))
            {
                list.Add(kv.Key);
            }
        }
        return list;
    }
}
