// The hall server stand-in's chat and social part: profiles, follows (sent on entering the game),
// roles' icons and names, blacklists, guestbooks (written, liked), the replies that quote your
// messages, trumpet lines and tickets, charm rankings and head icons, seeded from the "chat" key of
// seed.json. The player asking is the role of the request's auth block; a message or trumpet line is
// named from its sender's account.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        class ChatRole
        {
            public ulong roleid;
            public string name;
            public ushort iconid;
            public ushort sex;
            public string signature;
            public uint playcounts;
        }

        class GuestEntry
        {
            public ulong owner;
            public ulong replyto;   // a reply's: the author of the message it quotes
            public leavemsg message;
        }

        class CharmEntry
        {
            public ulong owner;
            public ushort type;
            public charmfriendly row;
        }

        class TrumpetLine
        {
            public ulong roleid;
            public string message;
        }

        class ChatSeed
        {
            public uint trumpets;
            public List<ulong> follows;
            public List<TrumpetLine> trumpetlines;
            public List<ChatRole> roles;
            public List<GuestEntry> guestbook;
            public List<CharmEntry> charm;
        }

        ChatSeed m_chat;
        readonly Dictionary<ulong, HashSet<string>> m_likes = new Dictionary<ulong, HashSet<string>>();
        readonly Dictionary<ulong, HashSet<ulong>> m_blacks = new Dictionary<ulong, HashSet<ulong>>();
        readonly Dictionary<ulong, HashSet<ulong>> m_follows = new Dictionary<ulong, HashSet<ulong>>();
        readonly Dictionary<ulong, uint> m_trumpets = new Dictionary<ulong, uint>();
        readonly Dictionary<ulong, ushort> m_icons = new Dictionary<ulong, ushort>();
        uint m_uLeaveID;
        // The client lets a trumpet line go with a ticket or this much gold (ChatPanel).
        const int TRUMPET_GOLD = 50;
        readonly List<chat_trumpet_s2c.Data> m_lines = new List<chat_trumpet_s2c.Data>();
        readonly Dictionary<ulong, int> m_heard = new Dictionary<ulong, int>();

        void InitChat()
        {
            m_chat = JsonMapper.ToObject<ChatSeed>(Seed.Get("chat").ToJson());

            On(view_role_c2s.MSGID, (request, replies) =>
            {
                var req = (view_role_c2s.Data)request;
                ChatRole role = m_chat.roles.Find(r => r.roleid == req.roleid);
                if (role != null)
                    replies.Add(new view_role_s2c.Data(role.roleid, role.name, role.iconid, role.sex, role.signature, role.playcounts));
            });
            // Entering the game, the account learns whom it follows.
            Handler join = m_handlers[role_join_game_c2s.MSGID];
            On(role_join_game_c2s.MSGID, (request, replies) =>
            {
                join(request, replies);
                ulong roleid = ((role_join_game_c2s.Data)request).auth.roleid;
                if (!m_follows.ContainsKey(roleid)) m_follows[roleid] = new HashSet<ulong>(m_chat.follows);
                foreach (ulong id in m_follows[roleid])
                    replies.Add(new attention_role_s2c.Data(id));
            });
            On(get_roleicons_c2s.MSGID, (request, replies) =>
            {
                var req = (get_roleicons_c2s.Data)request;
                var list = new List<roleicon>();
                foreach (ChatRole role in m_chat.roles)
                    if (req.roleids.Contains(role.roleid))
                        list.Add(new roleicon(role.roleid, role.name, role.iconid, (ushort)(Set(m_follows, req.auth.roleid).Contains(role.roleid) ? 1 : 0)));
                replies.Add(new get_roleicons_s2c.Data(list));
            });
            On(attention_role_c2s.MSGID, (request, replies) =>
            {
                var req = (attention_role_c2s.Data)request;
                Set(m_follows, req.auth.roleid).Add(req.roleid);
                replies.Add(new attention_role_s2c.Data(req.roleid));
            });
            On(del_attention_c2s.MSGID, (request, replies) =>
            {
                var req = (del_attention_c2s.Data)request;
                Set(m_follows, req.auth.roleid).Remove(req.delroleid);
                replies.Add(new del_attention_s2c.Data(0, req.delroleid));
            });
            On(add_black_role_c2s.MSGID, (request, replies) =>
            {
                var req = (add_black_role_c2s.Data)request;
                Set(m_blacks, req.auth.roleid).Add(req.roleid);
                replies.Add(new add_black_role_s2c.Data(req.roleid));
            });
            On(del_black_role_c2s.MSGID, (request, replies) =>
            {
                var req = (del_black_role_c2s.Data)request;
                Set(m_blacks, req.auth.roleid).Remove(req.roleid);
                replies.Add(new del_black_role_s2c.Data(req.roleid));
            });
            On(get_leave_message_c2s.MSGID, (request, replies) =>
            {
                var req = (get_leave_message_c2s.Data)request;
                replies.Add(Board(req.owner, req.auth.roleid));
            });
            // A new message on the board, or a reply quoting the message replyid; the answer is the board.
            On(leave_message_c2s.MSGID, (request, replies) =>
            {
                var req = (leave_message_c2s.Data)request;
                ChatRole role = Sender(req.auth.roleid);
                GuestEntry quoted = m_chat.guestbook.Find(e => e.message.id == req.replyid);
                var msg = new leavemsg { id = "n" + (++m_uLeaveID), playerid = role.roleid, name = role.name, icon = role.iconid,
                    sex = role.sex, date = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), content = req.content };
                var entry = new GuestEntry { owner = req.owner, message = msg };
                if (quoted != null)
                {
                    msg.reply = 1;
                    msg.replyname = quoted.message.name;
                    msg.replycontent = quoted.message.content;
                    entry.replyto = quoted.message.playerid;
                }
                m_chat.guestbook.Add(entry);
                replies.Add(Board(req.owner, req.auth.roleid));
            });
            On(fabulous_message_c2s.MSGID, (request, replies) =>
            {
                var req = (fabulous_message_c2s.Data)request;
                GuestEntry entry = m_chat.guestbook.Find(e => e.message.id == req.strid);
                HashSet<string> likes = Set(m_likes, req.auth.roleid);
                if (entry == null || (req.like == 1) == likes.Contains(req.strid)) return;
                if (req.like == 1)
                {
                    likes.Add(req.strid);
                    entry.message.fabulous++;
                }
                else
                {
                    likes.Remove(req.strid);
                    entry.message.fabulous--;
                }
                replies.Add(new fabulous_message_s2c.Data(req.strid, req.like));
            });
            On(del_leave_message_c2s.MSGID, (request, replies) =>
            {
                var req = (del_leave_message_c2s.Data)request;
                // Only the board's owner or the message's author deletes it.
                int nRemoved = m_chat.guestbook.RemoveAll(e => e.owner == req.owner && e.message.id == req.strid
                    && (req.auth.roleid == req.owner || req.auth.roleid == e.message.playerid));
                if (nRemoved > 0) replies.Add(new del_leave_message_s2c.Data(req.owner, req.strid));
            });
            On(del_all_message_c2s.MSGID, (request, replies) =>
            {
                var req = (del_all_message_c2s.Data)request;
                m_chat.guestbook.RemoveAll(e => e.owner == req.auth.roleid && e.message.playerid == req.delroleid);
                replies.Add(new del_all_message_s2c.Data(0, req.delroleid));
            });
            On(complaint_message_c2s.MSGID, (request, replies) => { });
            // The replies that quote the asker's messages, a page of them.
            On(get_reply_me_c2s.MSGID, (request, replies) =>
            {
                var req = (get_reply_me_c2s.Data)request;
                List<leavemsg> list = m_chat.guestbook.FindAll(e => e.message.reply == 1 && e.replyto == req.auth.roleid).ConvertAll(e => e.message);
                int start = (int)Math.Min(req.start, (uint)list.Count);
                int count = (int)Math.Min(req.count, (uint)(list.Count - start));
                replies.Add(new get_reply_me_s2c.Data((uint)list.Count, req.start, list.GetRange(start, count)));
            });
            On(get_charm_list_c2s.MSGID, (request, replies) =>
            {
                var req = (get_charm_list_c2s.Data)request;
                var list = new List<charmfriendly>();
                uint charm = 0, self = 0;
                foreach (CharmEntry e in m_chat.charm)
                {
                    if (e.owner != req.roleid || e.type != req.type) continue;
                    list.Add(e.row);
                    charm += e.row.friendly;
                    if (e.row.roleid == req.auth.roleid) self = e.row.friendly;
                }
                replies.Add(new get_charm_list_s2c.Data(req.roleid, req.type, charm, self, list));
            });
            foreach (TrumpetLine line in m_chat.trumpetlines)
                Trumpet(line.roleid, line.message);
            // A trumpet line spends a ticket, or else TRUMPET_GOLD gold; every player hears it, the
            // sender at once, the others with their next heartbeat.
            On(chat_trumpet_c2s.MSGID, (request, replies) =>
            {
                var req = (chat_trumpet_c2s.Data)request;
                uint tickets = Tickets(req.auth.roleid);
                if (tickets > 0)
                    m_trumpets[req.auth.roleid] = tickets - 1;
                else if (m_dicItems[2] >= TRUMPET_GOLD)
                {
                    m_dicItems[2] -= TRUMPET_GOLD;
                    replies.Add(Changes(2));
                }
                else
                    return;
                Trumpet(req.auth.roleid, req.message);
                Hear(req.auth.roleid, replies);
            });
            Handler beat = m_handlers[http_heart_beat_c2s.MSGID];
            On(http_heart_beat_c2s.MSGID, (request, replies) =>
            {
                beat(request, replies);
                Hear(((http_heart_beat_c2s.Data)request).auth.roleid, replies);
            });
            On(update_icon_c2s.MSGID, (request, replies) =>
            {
                var req = (update_icon_c2s.Data)request;
                m_icons[req.auth.roleid] = req.iconid;
                replies.Add(new update_icon_s2c.Data(req.iconid));
            });
        }

        void Trumpet(ulong roleid, string message)
        {
            ChatRole role = Sender(roleid);
            ushort icon;
            if (!m_icons.TryGetValue(roleid, out icon)) icon = role.iconid;
            m_lines.Add(new chat_trumpet_s2c.Data(roleid, icon, role.name, message,
                (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 0));
        }

        // The sender of a message or trumpet line: named, with the head icon, from his account here;
        // else the seed's chat role (another player) of that id.
        ChatRole Sender(ulong roleid)
        {
            ChatRole role = m_chat.roles.Find(r => r.roleid == roleid) ?? new ChatRole { roleid = roleid, name = "", iconid = 1 };
            JsonData account = m_accounts.Find(a => (int)a["roleid"] == (int)roleid);
            if (account == null) return role;
            return new ChatRole { roleid = roleid, name = (string)account["name"], iconid = (ushort)(int)account["headicon"], sex = role.sex };
        }

        // The lines that player has not heard yet, each with his tickets left.
        void Hear(ulong roleid, List<IMarshal> replies)
        {
            int heard;
            m_heard.TryGetValue(roleid, out heard);
            for (; heard < m_lines.Count; heard++)
            {
                chat_trumpet_s2c.Data line = m_lines[heard];
                replies.Add(new chat_trumpet_s2c.Data(line.roleid, line.iconid, line.name, line.message, line.chattime, Tickets(roleid)));
            }
            m_heard[roleid] = heard;
        }

        uint Tickets(ulong roleid)
        {
            uint tickets;
            return m_trumpets.TryGetValue(roleid, out tickets) ? tickets : m_chat.trumpets;
        }

        get_leave_message_s2c.Data Board(ulong owner, ulong roleid)
        {
            var list = new List<leavemsg>();
            foreach (GuestEntry e in m_chat.guestbook)
                if (e.owner == owner) list.Add(e.message);
            return new get_leave_message_s2c.Data(owner, list, new List<string>(Set(m_likes, roleid)));
        }

        static HashSet<T> Set<T>(Dictionary<ulong, HashSet<T>> sets, ulong roleid)
        {
            HashSet<T> set;
            if (!sets.TryGetValue(roleid, out set)) sets[roleid] = set = new HashSet<T>();
            return set;
        }
    }
}
