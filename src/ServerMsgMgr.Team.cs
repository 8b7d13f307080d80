/*
 * Sends the team requests and routes each reply into ZDMgr. Every request method serializes a
 * zhandui c2s Data, carrying the ulong id where the method takes one, and sends it through
 * NetworkManager, while InitTeamMsg pairs each s2c message id with a handle_ method. The handlers
 * cast the payload and pass its fields on. The cooldown reaches ZDMgr from both the recruit list
 * reply and the apply reply, and the member list also goes to ChatMgr.
 */
using msg_class;

/// <summary>
/// ServerMsgMgr's team ("ZD") requests and the handlers that feed their replies into ZDMgr.
/// </summary>
public partial class ServerMsgMgr
{
    /// <summary>
    /// Each id must stay paired with the handler that casts to its Data class, or that cast throws
    /// InvalidCastException.
    /// </summary>
    private void InitTeamMsg()
    {
        RegisterMsg(zhandui_recruit_list_s2c.MSGID, handle_zhandui_recruit_list_s2c);
        RegisterMsg(zhandui_view_s2c.MSGID, handle_zhandui_view_s2c);
        RegisterMsg(zhandui_attention_s2c.MSGID, handle_zhandui_attention_s2c);
        RegisterMsg(zhandui_del_attention_s2c.MSGID, handle_zhandui_del_attention_s2c);
        RegisterMsg(zhandui_apply_s2c.MSGID, handle_zhandui_apply_s2c);
        RegisterMsg(zhandui_attentions_s2c.MSGID, handle_zhandui_attentions_s2c);
        RegisterMsg(zhandui_members_s2c.MSGID, handle_zhandui_members_s2c);
        RegisterMsg(zhandui_id_change_s2c.MSGID, handle_zhandui_id_change_s2c);
    }

    //招募中的战队
    public void ZDGetRecruitList()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_recruit_list_c2s.MSGID, new zhandui_recruit_list_c2s.Data().ToBytes());
    }

    //查看战队资料
    public void ZDViewInfo(ulong uID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_view_c2s.MSGID, new zhandui_view_c2s.Data(uID).ToBytes());
    }

    //关注战队
    public void ZDAttention(ulong uID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_attention_c2s.MSGID, new zhandui_attention_c2s.Data(uID).ToBytes());
    }

    //取消关注
    public void ZDCancelAttentions(ulong uID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_del_attention_c2s.MSGID, new zhandui_del_attention_c2s.Data(uID).ToBytes());
    }

    //申请加入
    public void ZDApplyJoin(ulong uID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_apply_c2s.MSGID, new zhandui_apply_c2s.Data(uID).ToBytes());
    }

    //关注列表
    public void ZDGetAttentions()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_attentions_c2s.MSGID, new zhandui_attentions_c2s.Data().ToBytes());
    }

    //战队成员
    public void RequestZhanduiMembers(ulong uID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_members_c2s.MSGID, new zhandui_members_c2s.Data(uID).ToBytes());
    }

    //退出战队
    public void ZDOut()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_out_c2s.MSGID, new zhandui_out_c2s.Data().ToBytes());
    }

    //进入战队赛大厅
    public void ZDGotoMatchHall()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(zhandui_match_hall_c2s.MSGID, new zhandui_match_hall_c2s.Data().ToBytes());
    }

    private void handle_zhandui_recruit_list_s2c(object data)
    {
        zhandui_recruit_list_s2c.Data msg = (zhandui_recruit_list_s2c.Data)data;
        // The cooldown and the recruit list come from the same reply, and the cooldown is stored
        // first.
        ZDMgr.Instance().SetCoolTime(msg.cooltime);
        ZDMgr.Instance().SetRecruitList(msg.list);
    }

    private void handle_zhandui_view_s2c(object data)
    {
        zhandui_view_s2c.Data msg = (zhandui_view_s2c.Data)data;
        // isattention is turned into a bool, with any nonzero value meaning true.
        ZDMgr.Instance().SetOtherInfo(msg.info, msg.isattention != 0, msg.honors);
    }

    private void handle_zhandui_attention_s2c(object data)
    {
        // AddCare and RemoveCare take the zhanduiid that the reply carries.
        ZDMgr.Instance().AddCare(((zhandui_attention_s2c.Data)data).zhanduiid);
    }

    private void handle_zhandui_del_attention_s2c(object data)
    {
        ZDMgr.Instance().RemoveCare(((zhandui_del_attention_s2c.Data)data).zhanduiid);
    }

    private void handle_zhandui_apply_s2c(object data)
    {
        // The apply reply carries only a cooldown, and it goes to the same SetCoolTime that the
        // recruit list reply uses.
        ZDMgr.Instance().SetCoolTime(((zhandui_apply_s2c.Data)data).cooltime);
    }

    private void handle_zhandui_attentions_s2c(object data)
    {
        ZDMgr.Instance().SetCareList(((zhandui_attentions_s2c.Data)data).list);
    }

    private void handle_zhandui_members_s2c(object data)
    {
        zhandui_members_s2c.Data msg = (zhandui_members_s2c.Data)data;
        // ZDMgr gets the leader, the apply count and the members, and the same member list then
        // refreshes ChatMgr's corps list.
        ZDMgr.Instance().SetMemberInfo(msg.leaderid, msg.applynum, msg.members);
        ChatMgr.Instance.RefreshCorpsList(msg.members);
    }

    private void handle_zhandui_id_change_s2c(object data)
    {
        ZDMgr.Instance().SetMyID(((zhandui_id_change_s2c.Data)data).zhanduiid);
    }
}
