using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows tips: one "NoticeTip" Text at the top of the scene holding the last text shown for a few
/// seconds, over the hall and the match alike. The show parent is where the server's broadcasts scroll.
/// </summary>
public class NoticeMgr
{
    // Seconds a tip stays on screen.
    public const float NOTICE_SHOW_TIME = 3f;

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
            m_textNotice = new GameObject("NoticeTip").AddComponent<Text>();
        }
        m_textNotice.text = strText;
        m_textNotice.gameObject.SetActive(true);
        m_textNotice.StopAllCoroutines();
        m_textNotice.StartCoroutine(HideNotice());
    }

    IEnumerator HideNotice()
    {
        yield return new WaitForSeconds(NOTICE_SHOW_TIME);
        m_textNotice.gameObject.SetActive(false);
    }

    /// <summary>
    /// The text of a notice table id; empty for an unknown id.
    /// </summary>
    public string GetNoticeString(int nID)
    {
        Protonotice data = Singleton<ProtoManager>.instance.ProtoNoticeTable.get(nID);
        return data == null ? string.Empty : data.text;
    }

    /// <summary>
    /// Tells the player that someone invites him into a team.
    /// </summary>
    public void NoticeInvite(InviterInfo info)
    {
        Notice(string.Format(GetNoticeString(5015), info.strAccountName));
    }
}
