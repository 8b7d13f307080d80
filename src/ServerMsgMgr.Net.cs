using msg_class;

/// <summary>
/// ServerMsgMgr's core: the registration of every server message handler and the server list.
/// </summary>
public partial class ServerMsgMgr
{
    private void InitMsg()
    {
        InitTeamMsg();
        InitShopMsg();
        InitLoginMsg();
        InitChatMsg();
        InitRoomMsg();
    }

    /// <summary>
    /// Joins a handler to the server message with this id.
    /// </summary>
    private void RegisterMsg(ushort msgId, ProtocolDelegate handler)
    {
        IProtocol protocol;
        MessageManager.Instance().GetMsg(msgId, out protocol);
        protocol.AddReceiveListener(handler);
    }

    public void ClearServerList()
    {
        m_listServer.Clear();
    }
}
