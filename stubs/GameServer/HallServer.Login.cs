// The server stand-in's login and hall: its accounts (the seed's, which a device without a guest id
// takes, and the guests made here for new guest ids), a login queue, entering the game with the account's
// attributes, logging out and the hall's chests. It lists itself, on 127.0.0.1, as the one server to join.
using System;
using System.Collections.Generic;
using LitJson;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        /// <summary>
        /// The port of the room endpoint that the server list names.
        /// </summary>
        public int RoomPort;

        // A login that the server refuses: a member id and password that it does not know.
        public const ushort LOGIN_REFUSED = 5006;

        readonly List<JsonData> m_accounts = new List<JsonData>();
        JsonData m_account;
        uint m_queueNum;

        void InitLogin()
        {
            m_account = JsonMapper.ToObject(Seed.Get("login").ToJson());
            m_accounts.Add(m_account);
            On(role_login_c2s.MSGID, (request, replies) =>
            {
                var req = (role_login_c2s.Data)request;
                m_account = req.loginmodel == GameDefine.LOGIN_TAG_GUEST
                    ? m_accounts.Find(a => req.guestid == "" || (string)a["guestid"] == req.guestid) ?? NewGuest(req.guestid)
                    : m_accounts.Find(a => a.Keys.Contains("memberid") && (string)a["memberid"] == req.memberid && (string)a["memberpwd"] == req.memberpwd);
                if (m_account == null)
                {
                    replies.Add(new role_login_s2c.Data(LOGIN_REFUSED, 0, "", "", 0, 0, new List<server>()));
                    return;
                }
                m_queueNum = (uint)(int)m_account["queue"];
                var servers = new List<server> { new server("127.0.0.1", RoomPort, "127.0.0.1", 1) };
                replies.Add(new role_login_s2c.Data(0, (ulong)(int)m_account["roleid"], Guid.NewGuid().ToString("N"),
                    (string)m_account["guestid"], 1, m_queueNum, servers));
            });
            On(login_queue_c2s.MSGID, (request, replies) =>
            {
                if (m_queueNum > 0)
                    m_queueNum--;
                replies.Add(new login_queue_s2c.Data(m_queueNum));
            });
            On(quit_queue_c2s.MSGID, (request, replies) => { });
            Handler join = m_handlers[role_join_game_c2s.MSGID];
            On(role_join_game_c2s.MSGID, (request, replies) =>
            {
                replies.Add(new attr_change_s2c.Data(new List<kv>
                {
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_NickName, 0, 0, (string)m_account["name"]),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_HeadIconID, (short)(int)m_account["headicon"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Level, (short)(int)m_account["level"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Grade, (short)(int)m_account["grade"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Star, (short)(int)m_account["star"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_HongBao, 0, (int)m_account["hongbao"], ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_ExchangeTimes, (short)(int)m_account["exchangetimes"], 0, ""),
                }));
                join(request, replies);
                replies.Add(new role_join_game_s2c.Data((ulong)(int)m_account["roleid"], TeamOf((ulong)(int)m_account["roleid"])));
            });
            On(role_logout_c2s.MSGID, (request, replies) => replies.Add(new role_logout_s2c.Data(0)));
            On(open_box_c2s.MSGID, (request, replies) => replies.Add(new open_box_s2c.Data(((open_box_c2s.Data)request).slot)));
        }

        // A new guest account, starting as the seed's did; its guest id is the one the device gave.
        JsonData NewGuest(string strGuestID)
        {
            JsonData account = JsonMapper.ToObject(m_accounts[0].ToJson());
            account["roleid"] = (int)m_accounts[m_accounts.Count - 1]["roleid"] + 1;
            account["guestid"] = strGuestID;
            account["name"] = "游客" + (int)account["roleid"];
            m_accounts.Add(account);
            return account;
        }
    }
}
