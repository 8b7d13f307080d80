using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Your guestbook, a page of AccountInfoPanel: one MessageItem row a message of its board (Owner),
/// when that board is the open one (LeaveMessageMgr.CurOwner). A row's click starts a reply to it
/// (OnInputStart); the field's send posts the reply, or a new message to the board. Your own page
/// opens the replies to you.
/// </summary>
public class LeaveMessagePanel : MonoBehaviour
{
    static LeaveMessagePanel m_instance;

    protected Transform m_tfItemParent;
    protected Object m_objItem;
    protected List<MessageItem> m_listItem = new List<MessageItem>();
    // 回复的留言ID
    protected string m_strReplyID = string.Empty;
    InputField m_input;

    public static LeaveMessagePanel Instance()
    {
        return m_instance;
    }

    protected virtual void Awake()
    {
        m_instance = this;
        Init();
        transform.Find("ButtonReply").GetComponent<Button>().onClick.AddListener(() => MessageReplyPanel.Instance().SetEnable(true));
    }

    protected void Init()
    {
        m_tfItemParent = transform.Find("SV/Viewport/Content");
        m_objItem = Resources.Load("UI/MessageItem");
        m_input = transform.Find("InputField").GetComponent<InputField>();
        transform.Find("ButtonSend").GetComponent<Button>().onClick.AddListener(OnSend);
        LeaveMessageMgr.Instance().m_eventMessageChange += OnMessageChange;
        LeaveMessageMgr.Instance().m_eventFabulousChange += OnFabulousChange;
    }

    void OnDestroy()
    {
        LeaveMessageMgr.Instance().m_eventMessageChange -= OnMessageChange;
        LeaveMessageMgr.Instance().m_eventFabulousChange -= OnFabulousChange;
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if (bEnable)
        {
            LeaveMessageMgr.Instance().RequestMessage();
        }
    }

    // The board this page lists and posts to: yours.
    protected virtual ulong Owner()
    {
        return AccountInfoMgr.Instance().PlayerID;
    }

    void OnMessageChange()
    {
        if (!gameObject.activeInHierarchy || LeaveMessageMgr.Instance().CurOwner != Owner())
        {
            return;
        }
        for (int i = 0; i < m_listItem.Count; i++)
        {
            Destroy(m_listItem[i].gameObject);
        }
        m_listItem.Clear();
        foreach (LeaveMessage data in LeaveMessageMgr.Instance().GetMessageList())
        {
            GameObject go = Instantiate(m_objItem) as GameObject;
            go.transform.SetParent(m_tfItemParent);
            go.transform.localScale = Vector3.one;
            MessageItem item = go.GetComponent<MessageItem>();
            item.SetData(data);
            item.RefreshData();
            m_listItem.Add(item);
        }
    }

    void OnFabulousChange(string strID, bool bLike)
    {
        for (int i = 0; i < m_listItem.Count; i++)
        {
            if (m_listItem[i].GetDataID() == strID)
            {
                m_listItem[i].RefreshLikeState(bLike);
            }
        }
    }

    void OnInputStart(string strID)
    {
        m_strReplyID = strID;
    }

    void OnSend()
    {
        if (m_input.text == string.Empty)
        {
            return;
        }
        LeaveMessageMgr.Instance().CurOwner = Owner();
        ServerMsgMgr.Instance().SendLeaveMessage(Owner(), m_strReplyID, GameDefine.RepMaskChar(m_input.text));
        m_strReplyID = string.Empty;
        m_input.text = string.Empty;
    }
}
