/// <summary>
/// The guestbook of the player open in RankInfoPanel; rows as in LeaveMessagePanel.
/// </summary>
public class RankLeaveMessagePanel : LeaveMessagePanel
{
    static RankLeaveMessagePanel m_instance;

    public static new RankLeaveMessagePanel Instance()
    {
        return m_instance;
    }

    protected override void Awake()
    {
        m_instance = this;
        Init();
    }

    protected override ulong Owner()
    {
        return RankPersonInfoMgr.Instance().PlayerID;
    }

    /// <summary>
    /// The profile changed: the board open is now that player's.
    /// </summary>
    public void Refresh()
    {
        if (gameObject.activeSelf)
        {
            LeaveMessageMgr.Instance().CurOwner = RankPersonInfoMgr.Instance().PlayerID;
            LeaveMessageMgr.Instance().RequestMessage();
        }
    }

    // The page closed: where another's board is open, yours is open again, as your own page's tab makes it.
    void OnDisable()
    {
        if (LeaveMessageMgr.Instance().CurOwner != AccountInfoMgr.Instance().PlayerID)
        {
            LeaveMessageMgr.Instance().CurOwner = AccountInfoMgr.Instance().PlayerID;
            LeaveMessageMgr.Instance().RequestMessage();
        }
    }

    // 打开时要回复的留言
    public void PreSetReplyID(string strID)
    {
        m_strReplyID = strID;
    }
}
