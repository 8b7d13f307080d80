// The server stand-in's login and hall: its one account from the seed, which any guest login
// reaches, a login queue, entering the game with the account's attributes, logging out and the
// hall's chests. It lists itself, on 127.0.0.1, as the one server to join.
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

        JsonData m_loginSeed;
        uint m_queueNum;

        void InitLogin()
        {
            m_loginSeed = Seed.Get("login");
            On(role_login_c2s.MSGID, (request, replies) =>
            {
                m_queueNum = (uint)(int)m_loginSeed["queue"];
                var servers = new List<server> { new server("127.0.0.1", RoomPort, "127.0.0.1", 1) };
                replies.Add(new role_login_s2c.Data(0, (ulong)(int)m_loginSeed["roleid"], Guid.NewGuid().ToString("N"),
                    (string)m_loginSeed["guestid"], 1, m_queueNum, servers));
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
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_NickName, 0, 0, (string)m_loginSeed["name"]),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_HeadicnID, (short)(int)m_loginSeed["headicon"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Level, (short)(int)m_loginSeed["level"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Grade, (short)(int)m_loginSeed["grade"], 0, ""),
                    new kv((ushort)AccoutAttributeType.AccoutAttributeType_Star, (short)(int)m_loginSeed["star"], 0, ""),
                }));
                join(request, replies);
                replies.Add(new role_join_game_s2c.Data((ulong)(int)m_loginSeed["roleid"], TeamOf((ulong)(int)m_loginSeed["roleid"])));
            });
            On(role_logout_c2s.MSGID, (request, replies) => replies.Add(new role_logout_s2c.Data(0)));
            On(open_box_c2s.MSGID, (request, replies) => replies.Add(new open_box_s2c.Data(((open_box_c2s.Data)request).slot)));
        }
    }
}
