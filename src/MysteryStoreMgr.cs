using System;

/// <summary>
/// Hands the mystery shop's server replies to the store panel.
/// </summary>
public class MysteryStoreMgr
{
    private static MysteryStoreMgr m_instance = null;

    public delegate void RefreshMysteryGoods(MysteryGoods data);
    public delegate void RefreshBuyState(UInt16 shopId);
    public RefreshMysteryGoods m_eventRefreshMysteryGoods;
    public RefreshBuyState m_eventRefreshBuyState;

    public static MysteryStoreMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MysteryStoreMgr();
        }
        return m_instance;
    }

    public void OnMysteryGoods(MysteryGoods data)
    {
        if (m_eventRefreshMysteryGoods != null)
        {
            m_eventRefreshMysteryGoods(data);
        }
    }

    public void OnBuy(UInt16 shopId)
    {
        if (m_eventRefreshBuyState != null)
        {
            m_eventRefreshBuyState(shopId);
        }
    }

    /// <summary>
    /// Whether the store has refreshed since the player last opened it.
    /// </summary>
    public bool MysteryPanelRefreshed()
    {
        return AccountInfoMgr.Instance().MysteryLoginTime != string.Empty;
    }
}
