/*
 * Login, queue, logout, chest and team requests go out over HTTP, except TeamFollowJoinRoom, which
 * uses the room connection. RoleLogin stores the credentials in fields and sends them; on success
 * OnRoleLogin records the auth role id and key on the network manager, fills AccountInfoMgr,
 * replaces m_listServer, and either waits in the queue with m_uQueueID or calls JoinGame.
 * QueueLogin resends the queue id until OnLoginQueue sees a count of zero, which hides the queue
 * panel, resets the id and joins. OnRoleJoinGame logs the chat SDK in and moves the game to the
 * guide state.
 */
using msg_class;

/// <summary>
/// ServerMsgMgr's login and hall part: logging in (with the login queue), entering the game, the
/// account's attributes, logging out and the hall's chests.
/// </summary>
public partial class ServerMsgMgr
{
    private void InitLoginMsg()
    {
        RegisterMsg(role_login_s2c.MSGID, OnRoleLogin);
        RegisterMsg(login_queue_s2c.MSGID, OnLoginQueue);
        RegisterMsg(role_join_game_s2c.MSGID, OnRoleJoinGame);
        RegisterMsg(attr_change_s2c.MSGID, OnAttrChange);
        RegisterMsg(role_logout_s2c.MSGID, OnRoleLogout);
        RegisterMsg(open_box_s2c.MSGID, OnOpenBox);
    }

    public void RoleLogin(string strGuest, short nLoginModel, string strMemberID, string strMemberPwd, string strKey)
    {
        // OnRoleLogin later passes the stored model, member id and password to SetLogin; the guest
        // id it uses comes from the reply instead.
        m_strLoginGuest = strGuest;
        m_nLoginModel = nLoginModel;
        m_strLoginMemberID = strMemberID;
        m_strLoginMemberPwd = strMemberPwd;
        m_strLoginKey = strKey;
        role_login_c2s.Data data = new role_login_c2s.Data(strGuest, nLoginModel, strMemberID, strMemberPwd, strKey);
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }

    public void QueueLogin()
    {
        // Carries the queue id that OnRoleLogin stored from the login reply.
        login_queue_c2s.Data data = new login_queue_c2s.Data(m_uQueueID);
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }

    public void QuitQueue()
    {
        quit_queue_c2s.Data data = new quit_queue_c2s.Data(m_uQueueID);
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
        // Reset after the message is built, so the quit request still carries the current id.
        ResetLoginQueueID();
    }

    public void RequestLogOut()
    {
        role_logout_c2s.Data data = new role_logout_c2s.Data();
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }

    public void OpenBox(ushort uSlot)
    {
        open_box_c2s.Data data = new open_box_c2s.Data(uSlot);
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }

    void JoinGame()
    {
        role_join_game_c2s.Data data = new role_join_game_c2s.Data();
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }

    /// <summary>
    /// A refused login goes back to the login screen; an accepted one keeps the session and the
    /// server list, then waits in the queue or enters the game.
    /// </summary>
    void OnRoleLogin(object data)
    {
        role_login_s2c.Data msg = (role_login_s2c.Data)data;
        // A nonzero result is shown through NoticeMgr as a notice code, and the state returns to
        // login without touching the session.
        if (msg.result != 0)
        {
            NoticeMgr.Instance().Notice(msg.result);
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Login);
            return;
        }
        // The auth role id and key are stored on the network manager before any later request is
        // sent.
        LuaFramework.NetworkManager.Instance().m_uAuthRoleID = msg.roleid;
        LuaFramework.NetworkManager.Instance().m_strAuthKey = msg.key;
        AccountInfoMgr.Instance().PlayerID = msg.roleid;
        AccountInfoMgr.Instance().SetLogin(m_nLoginModel, msg.guestid, m_strLoginMemberID, m_strLoginMemberPwd);
        // Both times are set to the same local timestamp string.
        AccountInfoMgr.Instance().MysteryLoginTime = AccountInfoMgr.Instance().FirstLoginTime = System.DateTime.Now.ToString();
        // Cleared before adding, so each login replaces the server list instead of appending to
        // it.
        m_listServer.Clear();
        m_listServer.AddRange(msg.servers);
        // A count of 3, for example, shows 3 on the queue panel and waits for OnLoginQueue; a
        // count of 0 enters the game at once.
        if (msg.queuenum > 0)
        {
            m_uQueueID = msg.queueid;
            QueuePanel.Instance().RefreshNum((int)msg.queuenum);
        }
        else
        {
            JoinGame();
        }
    }

    void OnLoginQueue(object data)
    {
        login_queue_s2c.Data msg = (login_queue_s2c.Data)data;
        // Any positive count only updates the panel; reaching zero ends the wait.
        if (msg.queuenum > 0)
        {
            QueuePanel.Instance().RefreshNum((int)msg.queuenum);
            return;
        }
        QueuePanel.Instance().SetEnable(false);
        ResetLoginQueueID();
        JoinGame();
    }

    void OnRoleJoinGame(object data)
    {
        role_join_game_s2c.Data msg = (role_join_game_s2c.Data)data;
        ZDMgr.Instance().SetMyID(msg.zhanduiid);
        ChatMgr.Instance.ChatSDKLogin();
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Guide);
    }

    void OnAttrChange(object data)
    {
        foreach (kv attr in ((attr_change_s2c.Data)data).attrs)
        {
            AccountInfoMgr.Instance().SetAttr(attr);
        }
    }

    void OnRoleLogout(object data)
    {
        // The account is logged out and the resources are reset before the state change to login
        // runs.
        AccountInfoMgr.Instance().LogOut();
        ResetRes();
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Login);
    }

    void OnOpenBox(object data)
    {
        ushort uSlot = ((open_box_s2c.Data)data).slot;
        // No listener means the opened slot is dropped; otherwise the slot number is passed on.
        if (AccountInfoMgr.Instance().m_eventDelActivity != null)
        {
            AccountInfoMgr.Instance().m_eventDelActivity(uSlot);
        }
    }

    /// <summary>
    /// Joins, on the room connection, the room that a team leader shared.
    /// </summary>
    public void TeamFollowJoinRoom(string strRoomKey)
    {
        team_follow_join_c2s.Data data = new team_follow_join_c2s.Data(strRoomKey);
        // The room channel takes only the serialised bytes, with no separate message id as
        // SendHttpMsg has.
        LuaFramework.NetworkManager.Instance().SendRoomMsg(data.ToBytes());
    }

    public void RequestLeaveTeam()
    {
        leave_team_c2s.Data data = new leave_team_c2s.Data();
        LuaFramework.NetworkManager.Instance().SendHttpMsg(data.msgid, data.ToBytes());
    }
}
