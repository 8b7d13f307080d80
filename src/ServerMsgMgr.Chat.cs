/*
 * Registers fourteen reply handlers in InitChatMsg and offers request methods that each serialise
 * one c2s message and send it over the HTTP channel of the network manager. A request returns
 * nothing; its result, if any, arrives later as an s2c message whose handler casts the untyped
 * payload to that message's Data and passes the fields on to ChatMgr, LeaveMessageMgr,
 * RankPersonInfoMgr, AccountInfoMgr or the relation and chat panels. InitChatMsg must have run
 * before replies arrive, since each RegisterMsg call attaches its handler to the protocol for that
 * id.
 */
using System.Collections.Generic;
using msg_class;

/// <summary>
/// ServerMsgMgr's chat and social part: profiles, follows, the blacklist, the guestbook, trumpet
/// lines, charm rankings and the head icon.
/// </summary>
public partial class ServerMsgMgr
{
    /// <summary>
    /// Runs from InitMsg together with the other parts' registrations; a handler fires only when
    /// its reply arrives, not when the request is sent.
    /// </summary>
    private void InitChatMsg()
    {
        RegisterMsg(view_role_s2c.MSGID, handle_view_role_s2c);
        RegisterMsg(attention_role_s2c.MSGID, handle_attention_role_s2c);
        RegisterMsg(del_attention_s2c.MSGID, handle_del_attention_s2c);
        RegisterMsg(add_black_role_s2c.MSGID, handle_add_black_role_s2c);
        RegisterMsg(del_black_role_s2c.MSGID, handle_del_black_role_s2c);
        RegisterMsg(fabulous_message_s2c.MSGID, handle_fabulous_message_s2c);
        RegisterMsg(del_leave_message_s2c.MSGID, handle_del_leave_message_s2c);
        RegisterMsg(del_all_message_s2c.MSGID, handle_del_all_message_s2c);
        RegisterMsg(chat_trumpet_s2c.MSGID, handle_chat_trumpet_s2c);
        RegisterMsg(update_icon_s2c.MSGID, handle_update_icon_s2c);
        RegisterMsg(get_leave_message_s2c.MSGID, handle_get_leave_message_s2c);
        RegisterMsg(get_reply_me_s2c.MSGID, handle_get_reply_me_s2c);
        RegisterMsg(get_charm_list_s2c.MSGID, handle_get_charm_list_s2c);
        RegisterMsg(get_roleicons_s2c.MSGID, handle_get_roleicons_s2c);
    }

    // 查看玩家信息
    public void RequestViewRole(ulong uRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(view_role_c2s.MSGID, new view_role_c2s.Data(uRoleID).ToBytes());
    }

    // 关注
    public void AttentionPlayer(ulong uRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(attention_role_c2s.MSGID, new attention_role_c2s.Data(uRoleID).ToBytes());
    }

    // 拉黑
    public void AddBlackList(ulong uRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(add_black_role_c2s.MSGID, new add_black_role_c2s.Data(uRoleID).ToBytes());
    }

    public void DelBlackList(ulong uRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(del_black_role_c2s.MSGID, new del_black_role_c2s.Data(uRoleID).ToBytes());
    }

    // 留言板上拉黑, 与聊天拉黑相同
    public void SetBlack(ulong uRoleID)
    {
        AddBlackList(uRoleID);
    }

    // 留言点赞
    public void FabulousMessage(string strID, bool bLike)
    {
        // The flag goes on the wire as 1 or 0, and handle_fabulous_message_s2c turns like == 1
        // back into a bool.
        LuaFramework.NetworkManager.Instance().SendHttpMsg(fabulous_message_c2s.MSGID, new fabulous_message_c2s.Data(strID, (ushort)(bLike ? 1 : 0)).ToBytes());
    }

    public void RequestDelLeaveMessage(ulong uOwner, string strID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(del_leave_message_c2s.MSGID, new del_leave_message_c2s.Data(uOwner, strID).ToBytes());
    }

    // 举报留言
    public void ComplaintPlayerMessage(ulong uOwner, string strID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(complaint_message_c2s.MSGID, new complaint_message_c2s.Data(uOwner, strID).ToBytes());
    }

    // 删除此人在我留言板上的全部留言
    public void RequestDelAllMessageWithPlayerID(ulong uRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(del_all_message_c2s.MSGID, new del_all_message_c2s.Data(uRoleID).ToBytes());
    }

    // 喇叭
    public void ReqChatTrumpet(string strText)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(chat_trumpet_c2s.MSGID, new chat_trumpet_c2s.Data(strText).ToBytes());
    }

    public void RequestUpdateIcon(ushort uIconID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(update_icon_c2s.MSGID, new update_icon_c2s.Data(uIconID).ToBytes());
    }

    public void RequestLeaveMessage(ulong uOwner)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(get_leave_message_c2s.MSGID, new get_leave_message_c2s.Data(uOwner).ToBytes());
    }

    // 留言, 或回复留言 strReplyID
    public void SendLeaveMessage(ulong uOwner, string strReplyID, string strContent)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(leave_message_c2s.MSGID, new leave_message_c2s.Data(uOwner, strReplyID, strContent).ToBytes());
    }

    public void RequestReplyMe(uint uStart, uint uCount)
    {
        // Paged request: uStart is the offset and uCount the page size, so start 20 with count 10
        // asks for the third page of ten; the reply's total and start go to OnReplyData.
        LuaFramework.NetworkManager.Instance().SendHttpMsg(get_reply_me_c2s.MSGID, new get_reply_me_c2s.Data(uStart, uCount).ToBytes());
    }

    public void RequestCharmList(ulong uRoleID, eCharmListType type)
    {
        // The enum is sent as a ushort, and handle_get_charm_list_s2c casts the reply's type back
        // to eCharmListType.
        LuaFramework.NetworkManager.Instance().SendHttpMsg(get_charm_list_c2s.MSGID, new get_charm_list_c2s.Data(uRoleID, (ushort)type).ToBytes());
    }

    public void RequestRoleIcons(List<ulong> listRoleID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(get_roleicons_c2s.MSGID, new get_roleicons_c2s.Data(listRoleID).ToBytes());
    }

    /// <summary>
    /// The profile asked for: RankInfoPanel opens on it (or shows it, if already open).
    /// </summary>
    void handle_view_role_s2c(object data)
    {
        // The profile is stored before the panel opens, so Refresh reads the new data; the panel
        // is enabled only if it is inactive, but refreshed either way.
        RankPersonInfoMgr.Instance().SetViewRole((view_role_s2c.Data)data);
        if (!RankInfoPanel.Instance().gameObject.activeSelf)
        {
            RankInfoPanel.Instance().SetEnable(true);
        }
        RankInfoPanel.Instance().Refresh();
    }

    void handle_attention_role_s2c(object data)
    {
        ChatMgr.Instance.AddAttention(((attention_role_s2c.Data)data).roleid);
    }

    void handle_del_attention_s2c(object data)
    {
        // This reply names the removed role in delroleid, where the add reply uses roleid.
        ChatMgr.Instance.DelAttention(((del_attention_s2c.Data)data).delroleid);
    }

    void handle_add_black_role_s2c(object data)
    {
        ChatMgr.Instance.AddBlack(((add_black_role_s2c.Data)data).roleid);
    }

    void handle_del_black_role_s2c(object data)
    {
        ChatMgr.Instance.DelBlack(((del_black_role_s2c.Data)data).roleid);
    }

    void handle_fabulous_message_s2c(object data)
    {
        fabulous_message_s2c.Data msg = (fabulous_message_s2c.Data)data;
        LeaveMessageMgr.Instance().OnFabulous(msg.strid, msg.like == 1);
    }

    void handle_del_leave_message_s2c(object data)
    {
        del_leave_message_s2c.Data msg = (del_leave_message_s2c.Data)data;
        LeaveMessageMgr.Instance().OnDelMessage(msg.owner, msg.strid);
    }

    // result 0: 删除成功
    void handle_del_all_message_s2c(object data)
    {
        del_all_message_s2c.Data msg = (del_all_message_s2c.Data)data;
        // Any nonzero result leaves the guestbook untouched and shows nothing.
        if (msg.result == 0)
        {
            LeaveMessageMgr.Instance().OnDelAllMessage(msg.delroleid);
        }
    }

    void handle_chat_trumpet_s2c(object data)
    {
        chat_trumpet_s2c.Data msg = (chat_trumpet_s2c.Data)data;
        // The role id and chat time are widened to long for TrumpetData; trumpetnum is passed
        // alongside the line rather than stored in it.
        TrumpetData trumpet = new TrumpetData();
        trumpet.RoleId = (long)msg.roleid;
        trumpet.RoleIconId = msg.iconid;
        trumpet.RoleName = msg.name;
        trumpet.Message = msg.message;
        trumpet.ChatTime = (long)msg.chattime;
        ChatMgr.Instance.AddTrumpetData(trumpet, msg.trumpetnum);
    }

    void handle_update_icon_s2c(object data)
    {
        // The reply's icon id is narrowed to short to fit sHeadIconID.
        AccountInfoMgr.Instance().m_attr.sHeadIconID = (short)((update_icon_s2c.Data)data).iconid;
    }

    void handle_get_leave_message_s2c(object data)
    {
        get_leave_message_s2c.Data msg = (get_leave_message_s2c.Data)data;
        // The owner is passed with the list so LeaveMessageMgr can tell whose board the messages
        // and likes belong to.
        LeaveMessageMgr.Instance().OnMessageList(msg.owner, msg.messages, msg.fabulous);
    }

    void handle_get_reply_me_s2c(object data)
    {
        get_reply_me_s2c.Data msg = (get_reply_me_s2c.Data)data;
        LeaveMessageMgr.Instance().OnReplyData(msg.total, msg.start, msg.messages);
    }

    void handle_get_charm_list_s2c(object data)
    {
        get_charm_list_s2c.Data msg = (get_charm_list_s2c.Data)data;
        RankPersonInfoMgr.Instance().GetCharmDataComponent().SetCharmData(msg.roleid, (eCharmListType)msg.type, msg.charm, msg.selftofriendly, msg.list);
    }

    /// <summary>
    /// Roles as chat partners: the open friends screen lists them; else they name the chat's newest
    /// conversation, and title it if it is the one open.
    /// </summary>
    void handle_get_roleicons_s2c(object data)
    {
        // Each roleicon becomes a ChatUserData with id, icon, friend flag and name, in the order
        // the server sent them.
        List<ChatUserData> list = new List<ChatUserData>();
        foreach (roleicon role in ((get_roleicons_s2c.Data)data).list)
        {
            ChatUserData user = new ChatUserData();
            user.RoleId = role.roleid;
            user.IconId = role.icon;
            user.IsFriend = role.isfriend;
            user.NickName = role.name;
            list.Add(user);
        }
        // When the relation screen is open the list goes only there and the chat panel is not
        // touched.
        if (RelationPanel.Instance().gameObject.activeSelf)
        {
            RelationPanel.Instance().Refresh(list);
            return;
        }
        ChatPanel.Instance().GetUserInfoFromServer(list);
        // Conversation key is the role id, an underscore and the channel id: role 1001 on channel
        // c gives "1001_c"; only the first entry is checked and used for the title.
        string strUserName = list[0].RoleId + "_" + ThirdInterFace.Instance().GetChannelID();
        if (ChatPanel.Instance().Receiver == strUserName && ChatMgr.Instance.m_eventRefreshChatPanelTitle != null)
            ChatMgr.Instance.m_eventRefreshChatPanelTitle(list[0].NickName, list[0].IsFriend, strUserName);
    }
}
