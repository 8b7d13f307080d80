using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows tips: one "Notice" Text under the show parent (the scene root until one is set) holding
/// the last text shown.
/// </summary>
public class NoticeMgr
{
    private static NoticeMgr m_instance = null;

    private Transform m_tfShowParent = null;
    private Text m_textNotice = null;

    public static NoticeMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new NoticeMgr();
        }
        return m_instance;
    }

    public void SetShowParent(Transform tfParent)
    {
        m_tfShowParent = tfParent;
    }

    public void Notice(int nID)
    {
        Notice(GetNoticeString(nID));
    }

    public void Notice(string strText)
    {
        if (m_textNotice == null)
        {
            m_textNotice = new GameObject("Notice").AddComponent<Text>();
        }
        m_textNotice.transform.SetParent(m_tfShowParent, false);
        m_textNotice.text = strText;
    }

    /// <summary>
    /// The text of a notice table id; empty for an unknown id.
    /// </summary>
    public string GetNoticeString(int nID)
    {
        Protonotice data = Singleton<ProtoManager>.instance.ProtoNoticeTable.get(nID);
        return data == null ? string.Empty : data.text;
    }
}
