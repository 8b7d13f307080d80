using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The chat module: talks to the chat SDK through AndroidInterface, hands its answers to ChatPanel
/// through the events, and keeps the trumpet lines, the trumpet tickets, the blacklist and the
/// followed players.
/// </summary>
public class ChatMgr
{
    public delegate void EventRefreshChatCorpsList(List<Corps> list);
    public delegate void EventRefreshChatPanelTitle(string nickName, ushort isFriend, string userName);
    public delegate void EventGetTrumpetMsg(TrumpetData data);
    public delegate void EventGetConversation(ChatTarget target);
    public delegate void EventGetMessage(ChatRecMessage msg);
    public delegate void EventRefreshTrumpetNum(uint num);

    public EventRefreshChatCorpsList m_eventRefreshChatCorpsList;
    public EventRefreshChatPanelTitle m_eventRefreshChatPanelTitle;
    public EventGetTrumpetMsg m_eventGetTrumpetMsg;
    public EventGetConversation m_eventGetConversation;
    public EventGetMessage m_eventGetRecordMessage;
    public EventGetMessage m_eventGetReceiveMessage;
    public EventRefreshTrumpetNum m_eventRefreshTrumpetNum;

    // 最多保存的喇叭消息条数
    const int MAX_TRUMPET = 20;

    private static ChatMgr m_instance = null;

    private List<TrumpetData> m_listTrumpet = new List<TrumpetData>();
    private List<ulong> m_listBlack = new List<ulong>();
    private List<ulong> m_listAttention = new List<ulong>();
    private uint m_uTrumpetNum = 0;

    public static ChatMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ChatMgr();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Your chat user name: "roleId_channel".
    /// </summary>
    public string UserName()
    {
        return AccountInfoMgr.Instance().PlayerID + "_" + ThirdInterFace.Instance().GetChannelID();
    }

    public Dictionary<string, string> NewDictionary()
    {
        return new Dictionary<string, string>();
    }

    public string DicToJsonString(Dictionary<string, string> dic)
    {
        return JsonMapper.ToJson(dic);
    }

    public string[] SplitString(string str)
    {
        return str.Split('_');
    }

    public void CallChatJavaMethod(int funId, string json)
    {
        AndroidInterface.Instance().CallChatJavaMethod(funId, json);
    }

    /// <summary>
    /// An answer of the chat SDK: {"CallBack": kind, "Data": {...}}. "Receive" is a message sent or
    /// received, "History" a stored one, "Conversation" a created conversation.
    /// </summary>
    public void ReceiveChatMessage(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);
        string kind = (string)jd["CallBack"];
        string data = jd["Data"].ToJson();
        if (kind == "Receive")
        {
            if (m_eventGetReceiveMessage != null)
                m_eventGetReceiveMessage(JsonMapper.ToObject<ChatRecMessage>(data));
        }
        else if (kind == "History")
        {
            if (m_eventGetRecordMessage != null)
                m_eventGetRecordMessage(JsonMapper.ToObject<ChatRecMessage>(data));
        }
        else if (kind == "Conversation")
        {
            if (m_eventGetConversation != null)
                m_eventGetConversation(JsonMapper.ToObject<ChatTarget>(data));
        }
    }

    /// <summary>
    /// The main screen's chat red dot: an unread conversation or corps message in ChatPanel.
    /// </summary>
    public bool HasNewMessage()
    {
        return ChatPanel.Instance() != null && ChatPanel.Instance().ShowMainPanelChatRedDot();
    }

    public void DelayDo(float fSeconds, Action action)
    {
        Timer.Instance().AddTimer(fSeconds, false, () => action(), eTimerType.eTimerType_Normal);
    }

    // 喇叭
    public uint GetTrumpetTicketNum()
    {
        return m_uTrumpetNum;
    }

    public List<TrumpetData> GetTrumpetData()
    {
        return m_listTrumpet;
    }

    /// <summary>
    /// A trumpet line from the server: kept (the newest MAX_TRUMPET) and shown, each in a notice of
    /// its own over the screen of the state, with the tickets you have left.
    /// </summary>
    public void AddTrumpetData(TrumpetData data, uint uTrumpetNum)
    {
        eGameState state = GameStateMgr.Instance().CurrentGameState;
        GameObject notice = UnityEngine.Object.Instantiate(Resources.Load("UI/TrumpetNotice")) as GameObject;
        notice.transform.SetParent(state == eGameState.eGameState_Game ? GamePanel.Instance().transform : MainPanel.Instance().transform);
        notice.GetComponent<TrumpetNotice>().SetData(data.RoleName, data.Message, data.RoleIconId, data.RoleId, state);
        m_listTrumpet.Add(data);
        if (m_listTrumpet.Count > MAX_TRUMPET)
        {
            m_listTrumpet.RemoveAt(0);
        }
        m_uTrumpetNum = uTrumpetNum;
        if (m_eventGetTrumpetMsg != null)
            m_eventGetTrumpetMsg(data);
        if (m_eventRefreshTrumpetNum != null)
            m_eventRefreshTrumpetNum(m_uTrumpetNum);
    }

    /// <summary>
    /// Your team's members, as the corps channel addresses them. It asks for history and checks
    /// membership by NickName, so that is the member's chat user name.
    /// </summary>
    public void RefreshCorpsList(List<msg_class.zhanduirole> listMember)
    {
        List<Corps> list = new List<Corps>();
        string strChannel = ThirdInterFace.Instance().GetChannelID();
        foreach (msg_class.zhanduirole member in listMember)
        {
            Corps corps = new Corps();
            corps.RoleId = member.roleid;
            corps.Channel = strChannel;
            corps.appKey = ChannelAppKey.GetAppKey(strChannel);
            corps.NickName = member.roleid + "_" + strChannel;
            list.Add(corps);
        }
        if (m_eventRefreshChatCorpsList != null)
            m_eventRefreshChatCorpsList(list);
    }

    // 黑名单
    public bool CheckBlackList(ulong uRoleID)
    {
        return m_listBlack.Contains(uRoleID);
    }

    public void AddBlack(ulong uRoleID)
    {
        if (!m_listBlack.Contains(uRoleID))
        {
            m_listBlack.Add(uRoleID);
        }
    }

    public void DelBlack(ulong uRoleID)
    {
        m_listBlack.Remove(uRoleID);
    }

    // 关注
    public void AddAttention(ulong uRoleID)
    {
        if (!m_listAttention.Contains(uRoleID))
        {
            m_listAttention.Add(uRoleID);
        }
    }

    public List<ulong> GetAttentionList()
    {
        return m_listAttention;
    }

    public void DelAttention(ulong uRoleID)
    {
        m_listAttention.Remove(uRoleID);
    }

    /// <summary>
    /// The chat SDK starts with the game; it needs no set-up before the first call.
    /// </summary>
    public void ChatSDKInit()
    {
    }

    /// <summary>
    /// In the game, you log in to the chat service as UserName(); it then delivers what waits for you.
    /// </summary>
    public void ChatSDKLogin()
    {
        Dictionary<string, string> packet = NewDictionary();
        packet.Add("UserName", UserName());
        CallChatJavaMethod(1, DicToJsonString(packet));
    }
}
