/*
 * Lazily created singleton that takes the synthesis table from ProtoManager on first access and
 * answers lookups by integer ID, returning null or false for unknown IDs.
 */
using System.Collections.Generic;

public class SynthesisMgr
{
    static SynthesisMgr m_instance = null;

    private Dictionary<int, Protosynthesis> m_data = new Dictionary<int, Protosynthesis>();

    public static SynthesisMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SynthesisMgr();
            m_instance.Awake();
        }

        return m_instance;
    }

    private void Awake()
    {
        m_data = Singleton<ProtoManager>.instance.ProtoSynthesisTable.get();
    }

    public Protosynthesis GetSynthesisInfo(int sID)
    {
        if (m_data.ContainsKey(sID))
        {
            return m_data[sID];
        }

        return null;
    }

    public bool Has(int id)
    {
        return m_data.ContainsKey(id);
    }
}
