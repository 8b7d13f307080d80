/*
 * Shows the member list of the player's own group, with buttons to manage it, broadcast recruiting
 * and leave. SetEnable(true) disables the buttons, requests the member list for GetMyID, and
 * registers a red-dot notice on the manage button. The reply arrives through ZDMgr's member-info
 * event, and Refresh uses it to reuse or create rows and then re-enable the buttons. Leader-change
 * events update button access and refresh only the affected rows. Instance() returns the panel
 * that last ran Awake, and is null before that.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZDMemberPanel : MonoBehaviour
{
    static ZDMemberPanel m_instance = null;
    Transform m_tfParent = null;

    Button m_btnOper = null;
    Button m_btnExit = null;
    Button m_btnBroadRecruit = null;

    List<ZDMemberContainer> m_listMemberCon = new List<ZDMemberContainer>();
    Object m_objMem = null;
    /// <summary>
    /// Member count from the latest Refresh; OnZDExit uses it to stop a leader leaving while others
    /// remain.
    /// </summary>
    int m_nCount = 0;
    /// <summary>
    /// Handle of the red-dot notice registered in SetEnable; 0 means none is registered.
    /// </summary>
    uint m_uZDCheckID = 0;

    public static ZDMemberPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_tfParent = transform.Find("Scroll View/Viewport/Content");
		m_btnOper = transform.Find("ButtonManage").GetComponent<Button>();
        m_btnOper.onClick.AddListener(delegate() 
        {
            ZDMemberOperPanel.Instance().SetEnable(true);
        });

        m_btnBroadRecruit = transform.Find("ButtonBroadRecruit").GetComponent<Button>();
        m_btnBroadRecruit.onClick.AddListener(delegate() 
        {
            ZDMemRecruitPanel.Instance().SetEnable(true);
        });

		m_btnExit = transform.Find("ButtonExit").GetComponent<Button>();
        m_btnExit.onClick.AddListener(OnZDExit);

        m_objMem = Resources.Load("UI/ZDMemberContainer");

        // Subscribed in Awake and removed only in OnDestroy, so Refresh and OnChangeLeader also
        // run while the panel is inactive.
        ZDMgr.Instance().m_eventMemberInfo += Refresh;
        ZDMgr.Instance().m_eventLeaderChange += OnChangeLeader;
	}
	
    void OnDestroy()
    {
        ZDMgr.Instance().m_eventMemberInfo -= Refresh;
        ZDMgr.Instance().m_eventLeaderChange -= OnChangeLeader;
    }

    void OnZDExit()
    {
        // A leader with at least one other member (a count of 2 or more) gets notice 13021 and no
        // dialog. A leader who is alone, or any non-leader, goes on to the confirmation.
        if (ZDMgr.Instance().IsLeader() && m_nCount > 1)
        {
            NoticePanel.Instance().SetNotice(NoticeMgr.Instance().GetNoticeString(13021));
            return;
        }
        // The leave request is sent only when the player confirms dialog 13019; the same callback
        // also hides ZDYulanPanel.
        SurePanel.Instance().SetInfo(13019, delegate()
        {
            ZDYulanPanel.Instance().SetEnable(false);
            ServerMsgMgr.Instance().ZDOut();
        });
        SurePanel.Instance().SetEnable(true);
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if (bEnable)
        {
            // The buttons stay disabled until Refresh runs on the member list requested just
            // below.
            m_btnOper.interactable = false;
            m_btnExit.interactable = false;
            m_btnBroadRecruit.interactable = false;
            
            ServerMsgMgr.Instance().RequestZhanduiMembers(ZDMgr.Instance().GetMyID());
            // Any earlier notice is removed before a new one is registered, so reopening the panel
            // doesn't leave two registrations.
            if (m_uZDCheckID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            }
            m_uZDCheckID = FocusMgr.Instance().RegisterFocusNotice(m_btnOper.transform.Find("FocusTag"), ZDMgr.Instance().NeedNoticeCheckMember, FocusType.eFocusType_RedDot);
        }
        else
        {
            FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            m_uZDCheckID = 0;
        }
    }

    void OnChangeLeader(ulong uLeader)
    {
        m_btnOper.interactable = ZDMgr.Instance().IsLeader();
        m_btnBroadRecruit.interactable = ZDMgr.Instance().IsLeader();

        ulong uMe = AccountInfoMgr.Instance().PlayerID;
        // Only rows whose role ID matches the new leader or the local player get RefreshPost;
        // other rows keep their current display.
        for (int i = 0; i < m_listMemberCon.Count; ++i)
        {
            if (m_listMemberCon[i].GetDataRoleID() == uLeader || m_listMemberCon[i].GetDataRoleID() == uMe)
            {
                m_listMemberCon[i].RefreshPost();
            }
        }
    }

    void Refresh(List<msg_class.zhanduirole> list)
    {
        // Rows are pooled. All rows are hidden, the first ones are reused by index, and extra ones
        // are created and appended. For example, with 5 pooled rows and 3 members, rows 0–2 are
        // shown and 3–4 stay hidden; with 7 members, two new rows are added.
        int nCount = m_listMemberCon.Count;
        m_nCount = list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            m_listMemberCon[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; ++i)
        {
            if (i < nCount)
            {
                m_listMemberCon[i].gameObject.SetActive(true);
                m_listMemberCon[i].RefreshData(list[i], eMemberType.eMemberType_View);
                continue;
            }

            ZDMemberContainer con = NewMemberContainer();
            con.RefreshData(list[i], eMemberType.eMemberType_View);
            m_listMemberCon.Add(con);
        }

        m_btnOper.interactable = ZDMgr.Instance().IsLeader();
        m_btnBroadRecruit.interactable = ZDMgr.Instance().IsLeader();
        // Exit is enabled for every member once data arrives; OnZDExit itself handles the leader
        // case.
        m_btnExit.interactable = true;
    }

    ZDMemberContainer NewMemberContainer()
    {
        // The local scale is saved and restored around SetParent, because SetParent keeps world
        // scale by default and would otherwise change it under the parent.
        GameObject goMem = Object.Instantiate(m_objMem) as GameObject;
        goMem.gameObject.SetActive(true);
        Vector3 lastScale = goMem.transform.localScale;
        goMem.transform.SetParent(m_tfParent);
        goMem.transform.localScale = lastScale;

        return goMem.GetComponent<ZDMemberContainer>();
    }
}
