/*
 * Lists groups that are recruiting. SetEnable(true) asks the server for the list. The reply comes
 * through ZDMgr's recruit-list event as IDs, and RefreshList looks each one up as a ZDInfo and
 * shows it in pooled RecruitItem rows cloned from a hidden template child. A coroutine updates a
 * cooldown timer once a second; it is restarted on each list refresh and stopped when the panel is
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZDRecruitPanel : MonoBehaviour
{
    static ZDRecruitPanel m_instance = null;
    Transform m_tfRecruit = null;
    Transform m_tfParent = null;
    InputField m_inputSearch = null;
    Transform m_tfCool = null;
    Text m_textLeftTime = null;

    List<RecruitItem> m_listRecruit = new List<RecruitItem>();

    public static ZDRecruitPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_tfParent = transform.Find("Scroll View/Viewport/Content");
        m_tfRecruit = m_tfParent.Find("RecruitItem");
        // The template stays hidden and only serves as the source for clones; it is never added to
        // m_listRecruit.
        m_tfRecruit.gameObject.SetActive(false);

        m_tfCool = transform.Find("CoolTime");
        m_textLeftTime = m_tfCool.Find("LeftTime").GetComponent<Text>();

        ZDMgr.Instance().m_eventRecruitList += RefreshList;
    }

    void OnDestroy()
    {
        ZDMgr.Instance().m_eventRecruitList -= RefreshList;
    }

    IEnumerator UpdateLeftTime()
    {
        // Hidden at first, so the timer appears only after the first one-second wait, and only if
        // time remains.
        m_tfCool.gameObject.SetActive(false);
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            ulong uLeft = ZDMgr.Instance().GetLeftCoolTime();
            // At 0 the timer is hidden, but the loop keeps running until StopAllCoroutines is
            // called.
            if (uLeft > 0)
            {
                m_tfCool.gameObject.SetActive(true);
                m_textLeftTime.text = GameDefine.TransLateLeftTime(uLeft);
            }
            else
            {
                m_tfCool.gameObject.SetActive(false);
            }
        }
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if (bEnable)
        {
            ServerMsgMgr.Instance().ZDGetRecruitList();
        }
        else
        {
            StopAllCoroutines();
        }
    }

    void RefreshList(List<ulong> list)
    {
        // Lists that arrive while the panel is hidden are ignored, and a coroutine couldn't be
        // started on an inactive object. The next SetEnable(true) requests a fresh list.
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        StopAllCoroutines();
        StartCoroutine(UpdateLeftTime());

        for (int i = 0; i < m_listRecruit.Count; ++i)
        {
            m_listRecruit[i].gameObject.SetActive(false);
        }

        int nCount = m_listRecruit.Count; 
        for (int i = 0; i < list.Count; ++i)
        {
            RecruitItem item = null;

            if (i < nCount)
            {
                item = m_listRecruit[i];
            }
            else
            {
                item = NewRecruitItem();
                m_listRecruit.Add(item);
            }

            item.gameObject.SetActive(true);
            ZDInfo info = ZDMgr.Instance().GetZDInfo(list[i]);
			// When ZDMgr has no record for an ID, the row is still shown but SetData isn't called,
			// so it keeps its previous or template content.
			if( info != null)
			{
            	item.SetData(info);
			}
        }
    }

    RecruitItem NewRecruitItem()
    {
        GameObject goItem = Instantiate(m_tfRecruit.gameObject) as GameObject;
        goItem.gameObject.SetActive(true);
        Vector3 lastScale = goItem.transform.localScale;
        goItem.transform.SetParent(m_tfParent);
        goItem.transform.localScale = lastScale;

        // The clone has no RecruitItem yet, so one is added. Because the clone is already active,
        // its Awake runs at once and finds the row's child elements.
        return goItem.AddComponent<RecruitItem>();
    }
}
