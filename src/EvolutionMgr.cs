/// <summary>
/// Skin evolution, from the skin table: a base skin evolves into its evolution skin for
/// evolution_num of the item evolution_item.
/// </summary>
public class EvolutionMgr
{
    private static EvolutionMgr m_instance = null;

    public static EvolutionMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new EvolutionMgr();
        }
        return m_instance;
    }

    // Is an evolution base.
    public bool Has(int nID)
    {
        return GetSkinUpLevelID(nID) != 0;
    }

    // The skin it evolves into, 0 for none.
    public int GetSkinUpLevelID(int nID)
    {
        Protoskin skin = Singleton<ProtoManager>.instance.ProtoskinMgrTable.get(nID);
        return skin == null ? 0 : skin.evolution;
    }

    public bool IsEvolutionTarget(int nID)
    {
        foreach (var i in Singleton<ProtoManager>.instance.ProtoskinMgrTable.get())
        {
            if (i.Value.evolution == nID)
            {
                return true;
            }
        }
        return false;
    }

    public bool OwnerUpSkin(int nID)
    {
        return Has(nID) && AccountInfoMgr.Instance().IsHasSkin(GetSkinUpLevelID(nID));
    }

    /// <summary>
    /// An owned base skin whose evolution is not owned yet, with the items to pay for it.
    /// </summary>
    public bool CanEvolution(int nID)
    {
        if (!Has(nID) || OwnerUpSkin(nID) || !AccountInfoMgr.Instance().IsHasSkin(nID))
        {
            return false;
        }
        Protoskin skin = Singleton<ProtoManager>.instance.ProtoskinMgrTable.get(nID);
        return ItemsMgr.Instance().GetItemCount(skin.evolution_item) >= skin.evolution_num;
    }
}
