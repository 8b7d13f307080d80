using System.Collections.Generic;

/// <summary>
/// The latest red-packet exchanges of the players, for the ticker of the red-packet panel.
/// </summary>
public class ExchangeHongBaoNewMgr
{
    private static ExchangeHongBaoNewMgr m_instance = null;

    private List<ExchangeHongBaoNew> m_listNews = new List<ExchangeHongBaoNew>();
    // The ticker moves once there is news to show.
    public bool m_rollMoveToggle = false;

    public static ExchangeHongBaoNewMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ExchangeHongBaoNewMgr();
        }
        return m_instance;
    }

    public void SetHBNewsList(List<ExchangeHongBaoNew> list)
    {
        m_listNews = list;
        m_rollMoveToggle = m_listNews.Count > 0;
    }

    public List<ExchangeHongBaoNew> GetHBNewsList()
    {
        return m_listNews;
    }
}
