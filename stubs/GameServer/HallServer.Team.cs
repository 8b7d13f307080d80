// The server stand-in's teams ("ZD"): a few teams from the seed, the account's followed teams and
// its apply cool-down. The requester is the role in the request's auth block.
using System;
using System.Collections.Generic;
using LitJson;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        class Team
        {
            public zhandui_info info;
            public List<zhdui_honor> honors = new List<zhdui_honor>();
            public List<zhanduirole> members = new List<zhanduirole>();
            public ushort applies;
        }

        readonly Dictionary<ulong, Team> m_teams = new Dictionary<ulong, Team>();
        readonly List<ulong> m_attentions = new List<ulong>();
        ulong m_applyCoolTime;
        long m_applyFreeAt;     // unix seconds at which the account may apply again

        void InitTeam()
        {
            JsonData seed = Seed.Get("zhandui");
            m_applyCoolTime = (ulong)(int)seed["applycooltime"];
            foreach (JsonData id in seed["attentions"]) m_attentions.Add((ulong)(int)id);
            foreach (JsonData t in seed["teams"])
            {
                var team = new Team();
                team.info = new zhandui_info((ulong)(int)t["id"], (string)t["name"], (ushort)(int)t["icon"],
                    (ulong)(int)t["leaderid"], (string)t["leader"], (string)t["notice"], (ushort)(int)t["level"],
                    (ushort)t["members"].Count, (ushort)(int)t["maxnum"], (ushort)(int)t["score"], (ushort)(int)t["rankno"],
                    (ulong)(int)t["fans"], (ushort)(int)t["chktype"], (ushort)(int)t["needgrade"]);
                team.applies = (ushort)(int)t["applies"];
                foreach (JsonData h in t["honors"]) team.honors.Add(new zhdui_honor((string)h));
                foreach (JsonData m in t["members"]) team.members.Add(new zhanduirole((ulong)(int)m["roleid"], (string)m["name"]));
                m_teams[team.info.zhanduiid] = team;
            }

            On(zhandui_recruit_list_c2s.MSGID, (request, replies) =>
            {
                var list = new List<zhandui_info>();
                foreach (Team team in m_teams.Values)
                    if (team.members.Count < team.info.maxnum) list.Add(team.info);
                replies.Add(new zhandui_recruit_list_s2c.Data(ApplyLeft(), list));
            });
            On(zhandui_view_c2s.MSGID, (request, replies) =>
            {
                Team team;
                ulong id = ((zhandui_view_c2s.Data)request).zhanduiid;
                if (m_teams.TryGetValue(id, out team))
                    replies.Add(new zhandui_view_s2c.Data(team.info, (ushort)(m_attentions.Contains(id) ? 1 : 0), team.honors));
            });
            On(zhandui_attention_c2s.MSGID, (request, replies) =>
            {
                Team team;
                ulong id = ((zhandui_attention_c2s.Data)request).zhanduiid;
                if (!m_teams.TryGetValue(id, out team) || m_attentions.Contains(id)) return;
                m_attentions.Add(id);
                team.info.attentions++;
                replies.Add(new zhandui_attention_s2c.Data(id));
            });
            On(zhandui_del_attention_c2s.MSGID, (request, replies) =>
            {
                Team team;
                ulong id = ((zhandui_del_attention_c2s.Data)request).zhanduiid;
                if (!m_teams.TryGetValue(id, out team) || !m_attentions.Remove(id)) return;
                team.info.attentions--;
                replies.Add(new zhandui_del_attention_s2c.Data(id));
            });
            // An account in a team is refused; else chktype 0 joins at once, 1 waits for the leader, else
            // the account's level must reach needgrade.
            On(zhandui_apply_c2s.MSGID, (request, replies) =>
            {
                Team team;
                var apply = (zhandui_apply_c2s.Data)request;
                bool join = false;
                if (ApplyLeft() == 0 && TeamOf(apply.auth.roleid) == 0 && m_teams.TryGetValue(apply.zhanduiid, out team))
                {
                    if (team.info.chktype == 1)
                    {
                        team.applies++;
                        m_applyFreeAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (long)m_applyCoolTime;
                    }
                    else if (team.info.chktype == 0 || (int)m_account["level"] >= team.info.needgrade)
                    {
                        join = true;
                        team.members.Add(new zhanduirole(apply.auth.roleid, (string)m_account["name"]));
                        team.info.members = (ushort)team.members.Count;
                    }
                }
                replies.Add(new zhandui_apply_s2c.Data(ApplyLeft()));
                if (join)
                    replies.Add(new zhandui_id_change_s2c.Data(apply.zhanduiid));
            });
            On(zhandui_attentions_c2s.MSGID, (request, replies) =>
            {
                var list = new List<zhandui>();
                foreach (ulong id in m_attentions)
                {
                    zhandui_info info = m_teams[id].info;
                    list.Add(new zhandui(info.zhanduiid, info.zhanduiname, info.icon, info.leader, info.members, info.maxnum, info.score, (uint)info.attentions, (short)info.rankno));
                }
                replies.Add(new zhandui_attentions_s2c.Data(list));
            });
            On(zhandui_members_c2s.MSGID, (request, replies) =>
            {
                Team team;
                if (m_teams.TryGetValue(((zhandui_members_c2s.Data)request).zhanduiid, out team))
                    replies.Add(new zhandui_members_s2c.Data(team.info.leaderid, team.applies, team.members));
            });
            On(zhandui_out_c2s.MSGID, (request, replies) =>
            {
                ulong roleId = ((zhandui_out_c2s.Data)request).auth.roleid;
                foreach (Team team in m_teams.Values)
                {
                    if (team.members.RemoveAll(m => m.roleid == roleId) == 0) continue;
                    team.info.members = (ushort)team.members.Count;
                    if (team.members.Count == 0)
                    {
                        m_teams.Remove(team.info.zhanduiid);
                        m_attentions.Remove(team.info.zhanduiid);
                    }
                    break;
                }
                replies.Add(new zhandui_id_change_s2c.Data(0));
            });
            On(zhandui_match_hall_c2s.MSGID, (request, replies) => { });
        }

        // The team whose members list the role; 0 for none.
        ulong TeamOf(ulong roleId)
        {
            foreach (Team team in m_teams.Values)
                if (team.members.Exists(m => m.roleid == roleId)) return team.info.zhanduiid;
            return 0;
        }

        ulong ApplyLeft()
        {
            long left = m_applyFreeAt - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return left > 0 ? (ulong)left : 0;
        }
    }
}
