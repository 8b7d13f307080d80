/*
 * Keeps the guestbook state in a singleton created on first use: the messages of the one board
 * named by CurOwner, the ids of messages marked as liked, and a paged list of replies to the
 * player. A caller sets CurOwner and then calls RequestMessage. The server's answer reaches
 * OnMessageList, which ignores any board other than CurOwner and raises m_eventMessageChange.
 * Like, delete and delete-all updates change the lists in place and raise their events.
 * RequestReplyNewData and RequestReplyNextData fetch replies starting at the count already held,
 * and the replies arrive in OnReplyData.
 */
using System.Collections.Generic;

/// <summary>
/// The guestbook: the messages of the board open now (CurOwner's), the ones you like, and the
/// replies to you, paged GameDefine.NUM_SCROLLSEGMENT at a time.
/// </summary>
public class LeaveMessageMgr
{
    public delegate void EventInsertNewReply(List<LeaveMessage> list);
    public delegate void EventGetReplyData(List<LeaveMessage> list);
    public delegate void EventMessageChange();
    public delegate void EventFabulousChange(string strID, bool bLike);

    public EventInsertNewReply m_eventInsertNewReply;
    public EventGetReplyData m_eventNewReplyData;
    public EventMessageChange m_eventMessageChange;
    public EventFabulousChange m_eventFabulousChange;

    private static LeaveMessageMgr m_instance = null;

    private ulong m_uCurOwner = 0;
    /// <summary>
    /// OnMessageList clears and refills this same list object, and GetMessageList returns that
    /// object, so a caller that holds it sees every later change.
    /// </summary>
    private List<LeaveMessage> m_listMessage = new List<LeaveMessage>();
    /// <summary>
    /// OnMessageList replaces this with the list object it receives, so later OnFabulous adds and
    /// removes change that object.
    /// </summary>
    private List<string> m_listFabulous = new List<string>();
    private List<LeaveMessage> m_listReply = new List<LeaveMessage>();
    private uint m_uTotalReply = 0;

    public static LeaveMessageMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new LeaveMessageMgr();
        }
        return m_instance;
    }

    public ulong CurOwner
    {
        get
        {
            return m_uCurOwner;
        }
        set
        {
            m_uCurOwner = value;
        }
    }

    public bool IsMyFabulousItem(string strID)
    {
        return m_listFabulous.Contains(strID);
    }

    public List<LeaveMessage> GetMessageList()
    {
        return m_listMessage;
    }

    public void RequestMessage()
    {
        ServerMsgMgr.Instance().RequestLeaveMessage(m_uCurOwner);
    }

    /// <summary>
    /// A board from the server; kept only if it is still the open one.
    /// </summary>
    public void OnMessageList(ulong uOwner, List<msg_class.leavemsg> list, List<string> listFabulous)
    {
        if (uOwner != m_uCurOwner)
        {
            return;
        }
        m_listMessage.Clear();
        foreach (msg_class.leavemsg data in list)
        {
            m_listMessage.Add(new LeaveMessage(data));
        }
        m_listFabulous = listFabulous;
        if (m_eventMessageChange != null)
            m_eventMessageChange();
    }

    public void OnFabulous(string strID, bool bLike)
    {
        if (bLike)
        {
            // Duplicates are not checked: liking an id twice stores it twice, and one Remove then
            // drops only one copy, so IsMyFabulousItem stays true.
            m_listFabulous.Add(strID);
        }
        else
        {
            m_listFabulous.Remove(strID);
        }
        if (m_eventFabulousChange != null)
            m_eventFabulousChange(strID, bLike);
    }

    public void OnDelMessage(ulong uOwner, string strID)
    {
        if (uOwner != m_uCurOwner)
        {
            return;
        }
        m_listMessage.RemoveAll(a => a.strID == strID);
        if (m_eventMessageChange != null)
            m_eventMessageChange();
    }

    /// <summary>
    /// Every message of that player is gone from your board.
    /// </summary>
    public void OnDelAllMessage(ulong uPlayerID)
    {
        // Acts only while your own board is open, whatever uPlayerID is given.
        if (m_uCurOwner != AccountInfoMgr.Instance().PlayerID)
        {
            return;
        }
        m_listMessage.RemoveAll(a => a.uPlayerID == uPlayerID);
        if (m_eventMessageChange != null)
            m_eventMessageChange();
    }

    // 回复我的留言
    public uint GetTotalReplyMeCount()
    {
        return m_uTotalReply;
    }

    public List<LeaveMessage> GetNewReplyData()
    {
        return m_listReply;
    }

    public void RequestReplyNewData()
    {
        ServerMsgMgr.Instance().RequestReplyMe(0, GameDefine.NUM_SCROLLSEGMENT);
    }

    public void RequestReplyNextData()
    {
        // The offset is the number of replies held: with 10 held, the request asks for one segment
        // starting at 10.
        ServerMsgMgr.Instance().RequestReplyMe((uint)m_listReply.Count, GameDefine.NUM_SCROLLSEGMENT);
    }

    /// <summary>
    /// A page of replies: the first page starts the list anew, a later one is appended.
    /// </summary>
    public void OnReplyData(uint uTotal, uint uStart, List<msg_class.leavemsg> list)
    {
        m_uTotalReply = uTotal;
        List<LeaveMessage> listPage = new List<LeaveMessage>();
        foreach (msg_class.leavemsg data in list)
        {
            listPage.Add(new LeaveMessage(data));
        }
        // A start of 0 replaces the list and sends the whole list to m_eventInsertNewReply. Any
        // other start appends and sends only the new page to m_eventNewReplyData. uStart is not
        // checked against the held count.
        if (uStart == 0)
        {
            m_listReply = listPage;
            if (m_eventInsertNewReply != null)
                m_eventInsertNewReply(m_listReply);
        }
        else
        {
            m_listReply.AddRange(listPage);
            if (m_eventNewReplyData != null)
                m_eventNewReplyData(listPage);
        }
    }
}
