// Stand-in for the game's room server: a TCP endpoint on 127.0.0.1 that talks in frames of the
// SocketBuffer format. A join builds the player from the request and the "room" key of seed.json into
// a room of its own state (players, balls, map elements); each request is answered with the messages
// that the game's room handlers expect. A new room plays the seed's course: its map elements, which the
// room keeps as its pushes change them and sends at each join, its list of room pushes a short time
// apart, and the match's end with each player's result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using msg_class;

namespace GameServer
{
    public class RoomServer
    {
        class Player
        {
            public ulong id;
            public string name;
            public ushort factionid;
            public short clothesid;
            public List<int> skins = new List<int>();
            public short lifes;
            public ushort eatnum, eatplaynum;
            public List<ball> balls = new List<ball>();
            public Client client;
        }

        class Room
        {
            public int id;
            public string key;
            public ushort nextId = 1;
            public List<Player> players = new List<Player>();
            public List<element_data> elements;
        }

        class Client
        {
            public TcpClient tcp;
            public Player player;
            public Room room;
        }

        readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Dictionary<ushort, Type> m_protocols = new Dictionary<ushort, Type>();
        readonly Dictionary<int, Room> m_rooms = new Dictionary<int, Room>();
        readonly List<Client> m_clients = new List<Client>();
        readonly JsonData m_seed = Seed.Get("room");
        int m_joins;

        /// <summary>
        /// Seconds from a room's start to its match's end; the seed's "matchtime" at first.
        /// </summary>
        public int MatchTime { get; set; }

        /// <summary>
        /// The hall whose account pays for the fireworks.
        /// </summary>
        public HallServer Hall;

        public string Ip { get { return "127.0.0.1"; } }
        public int Port { get; private set; }

        public RoomServer()
        {
            foreach (Type type in typeof(IProtocol).Assembly.GetTypes())
            {
                if (type.Namespace == "msg_class" && typeof(IProtocol).IsAssignableFrom(type))
                    m_protocols[(ushort)type.GetField("MSGID").GetValue(null)] = type;
            }
            MatchTime = (int)m_seed["matchtime"];
        }

        public void Start()
        {
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            lock (this)
            {
                foreach (Client c in m_clients) c.tcp.Close();
                m_clients.Clear();
            }
        }

        /// <summary>
        /// A room message from its JSON: the message's fields with its "msgid", e.g.
        /// {"msgid": 2317, "elementdata": [{"id": 100, "type": 1, ...}]}.
        /// </summary>
        IMarshal Message(JsonData entry)
        {
            Type dataType = m_protocols[(ushort)(int)entry["msgid"]].GetNestedType("Data");
            return (IMarshal)JsonMapper.ToObject(entry.ToJson(), dataType);
        }

        /// <summary>
        /// The room's course: the seed's pushes in order, "pushgap" ms apart, then at MatchTime the
        /// results by weight; the room is then over.
        /// </summary>
        void Play(Room room)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(MatchTime);
            foreach (JsonData entry in m_seed["pushes"])
            {
                Thread.Sleep((int)m_seed["pushgap"]);
                lock (this)
                {
                    IMarshal msg = Message(entry);
                    Eat(room, msg as eat_more_balls_s2c.Data);
                    Keep(room, msg);
                    SendRoom(room, msg);
                }
            }
            TimeSpan left = end - DateTime.UtcNow;
            if (left > TimeSpan.Zero) Thread.Sleep(left);
            lock (this)
            {
                room.players.Sort((a, b) => Weight(b).CompareTo(Weight(a)));
                var results = new List<result>();
                for (int i = 0; i < room.players.Count; i++)
                {
                    Player p = room.players[i];
                    int reward = i < m_seed["rewards"].Count ? (int)m_seed["rewards"][i] : 0;
                    results.Add(new result(p.id, (ushort)(i + 1), p.factionid, p.name, p.id.ToString(), Weight(p), p.eatnum, p.eatplaynum, reward, 0, (sbyte)(p.balls.Count == 0 ? 1 : 0)));
                }
                SendRoom(room, new game_result_s2c.Data(results));
                m_rooms.Remove(room.id);
                foreach (Player p in room.players)
                    if (p.client != null) p.client.player = null;
            }
        }

        /// <summary>
        /// The room follows an eat that it pushes: the eater's new weight and count, the eaten balls
        /// and elements gone.
        /// </summary>
        static void Eat(Room room, eat_more_balls_s2c.Data eats)
        {
            if (eats == null) return;
            foreach (eatball_weight e in eats.balls)
            {
                room.elements.RemoveAll(el => e.targetballids.Contains(el.id));
                foreach (Player p in room.players)
                {
                    ball eater = p.balls.Find(b => b.ballid == e.eatballid);
                    if (eater == null) continue;
                    eater.weight = e.weight;
                    p.eatnum += (ushort)e.targetballids.Count;
                    foreach (Player q in room.players)
                    {
                        int eaten = q.balls.RemoveAll(b => e.targetballids.Contains(b.ballid));
                        if (q != p) p.eatplaynum += (ushort)eaten;
                    }
                }
            }
        }

        /// <summary>
        /// The room keeps its map as it changes: new elements, and a needle that a ball bursts on gone,
        /// the ball at its new weight and the player's new balls with it.
        /// </summary>
        static void Keep(Room room, IMarshal msg)
        {
            var created = msg as create_element_s2c.Data;
            if (created != null) room.elements.AddRange(created.elementdata);
            var burst = msg as eat_skinneedling_s2c.Data;
            if (burst == null) return;
            room.elements.RemoveAll(el => el.id == burst.skinneedlingballid);
            Player p = room.players.Find(x => x.id == burst.playerid);
            p.balls.Find(b => b.ballid == burst.playballid).weight = burst.playballweight;
            p.balls.AddRange(burst.createballs);
        }

        static float Weight(Player p)
        {
            float w = 0;
            foreach (ball b in p.balls) w += b.weight;
            return w;
        }

        void Accept()
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = m_listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Client c = new Client { tcp = tcp };
                lock (this) m_clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        void Serve(Client c)
        {
            try
            {
                Stream stream = c.tcp.GetStream();
                byte[] head = new byte[2];
                while (ReadAll(stream, head))
                {
                    byte[] frame = new byte[head[0] << 8 | head[1]];
                    if (!ReadAll(stream, frame)) break;
                    byte[] body = new byte[frame.Length - 2];
                    Array.Copy(frame, 2, body, 0, body.Length);
                    ushort msgId = (ushort)(body[0] << 8 | body[1]);
                    if (!m_protocols.ContainsKey(msgId)) continue;
                    lock (this)
                    {
                        IProtocol protocol = (IProtocol)Activator.CreateInstance(m_protocols[msgId]);
                        Answer(c, msgId, protocol.Unmarshal(body));
                    }
                }
            }
            catch (Exception) { }
            lock (this) m_clients.Remove(c);
        }

        static bool ReadAll(Stream stream, byte[] buf)
        {
            for (int at = 0; at < buf.Length; )
            {
                int n = stream.Read(buf, at, buf.Length - at);
                if (n <= 0) return false;
                at += n;
            }
            return true;
        }

        void Send(Client c, IMarshal msg)
        {
            byte[] frame = new SocketBuffer().EncodePacketHead(msg.Marshal(new OctetsStream()).GetBytes());
            try { c.tcp.GetStream().Write(frame, 0, frame.Length); }
            catch (Exception) { }
        }

        void SendRoom(Room room, IMarshal msg)
        {
            foreach (Player p in room.players)
                if (p.client != null) Send(p.client, msg);
        }

        void Answer(Client c, ushort msgId, object request)
        {
            if (msgId == join_room_c2s.MSGID)
            {
                var req = (join_room_c2s.Data)request;
                Room room = GetRoom(req.roomid == 0 ? 1 : req.roomid);
                Player p = room.players.Find(x => x.id == req.playerid);
                if (p == null)
                {
                    JsonData start = m_seed["start"];
                    // Each join wears the next clothes of the seed's list.
                    p = new Player { id = req.playerid, name = req.name, clothesid = (short)(int)m_seed["clothes"][m_joins++ % m_seed["clothes"].Count],
                        lifes = (short)(int)m_seed["lifes"] };
                    foreach (JsonData s in m_seed["skins"]) p.skins.Add((int)s);
                    p.balls.Add(new ball(room.nextId++, Float(start["posx"]), Float(start["posy"]), Float(start["weight"])));
                    room.players.Add(p);
                }
                Bind(c, room, p);
            }
            else if (msgId == reconnect_room_c2s.MSGID)
            {
                var req = (reconnect_room_c2s.Data)request;
                foreach (Room room in m_rooms.Values)
                {
                    Player p = room.key == req.roomkey ? room.players.Find(x => x.id == req.playerid) : null;
                    if (p != null) Bind(c, room, p);
                }
            }
            else if (c.player == null)
            {
                return;
            }
            else if (msgId == room_heart_beat_c2s.MSGID)
            {
                Send(c, new room_heart_beat_s2c.Data());
            }
            else if (msgId == split_ball_c2s.MSGID)
            {
                // Each ball keeps half its weight where it is (the request carries no position of it),
                // and the other half goes where the request says.
                var halves = new List<ball>();
                var eats = new eat_more_balls_s2c.Data();
                foreach (skill_ball sb in ((split_ball_c2s.Data)request).balls)
                {
                    ball b = c.player.balls.Find(x => x.ballid == sb.ballid);
                    if (b == null || sb.targetballpos.Count == 0) continue;
                    b.weight /= 2;
                    ball half = new ball(c.room.nextId++, sb.targetballpos[0].posx, sb.targetballpos[0].posy, b.weight);
                    c.player.balls.Add(half);
                    eats.balls.Add(new eatball_weight(b.ballid, new List<ushort>(), b.weight));
                    halves.Add(half);
                }
                SendRoom(c.room, eats);
                SendRoom(c.room, new player_balls_s2c.Data(c.player.id, halves));
            }
            else if (msgId == spit_ball_c2s.MSGID)
            {
                // Each ball loses a spore's weight; the spore lands a little ahead in the spit direction.
                float sporeWeight = Float(m_seed["sporeweight"]);
                var elements = new create_element_s2c.Data();
                var eats = new eat_more_balls_s2c.Data();
                foreach (spit_ball sb in ((spit_ball_c2s.Data)request).balls)
                {
                    ball b = c.player.balls.Find(x => x.ballid == sb.ballid);
                    if (b == null) continue;
                    b.weight -= sporeWeight;
                    float d = (float)Math.Sqrt(b.weight) + 1;
                    elements.elementdata.Add(new element_data(c.room.nextId++, GameDefine.ELEMENT_SPORE,
                        sb.ballpos.posx + sb.targetballpos.posx * d, sb.ballpos.posy + sb.targetballpos.posy * d, sporeWeight));
                    eats.balls.Add(new eatball_weight(b.ballid, new List<ushort>(), b.weight));
                }
                Keep(c.room, elements);
                SendRoom(c.room, elements);
                SendRoom(c.room, eats);
            }
            else if (msgId == blast_enemy_c2s.MSGID)
            {
                var req = (blast_enemy_c2s.Data)request;
                SendRoom(c.room, new skill_hit_s2c.Data(req.ballid, req.targetballs));
            }
            else if (msgId == fire_enemy_c2s.MSGID)
            {
                var req = (fire_enemy_c2s.Data)request;
                SendRoom(c.room, new skill_hit_s2c.Data(req.ballid, req.targetballs));
            }
            else if (msgId == thunder_enemy_c2s.MSGID)
            {
                var req = (thunder_enemy_c2s.Data)request;
                SendRoom(c.room, new skill_hit_s2c.Data(req.ballid, req.targetballs));
            }
            else if (msgId == use_skill_c2s.MSGID)
            {
                // A hide skill of the seed fades the player for its time, at half speed; any other
                // self skill speeds the player up. State 0 ends the hide, or takes the speed effect of
                // the seed's "speedeffects" off the player's balls.
                var req = (use_skill_c2s.Data)request;
                string skill = req.skillid.ToString();
                if (m_seed["hideskills"].ContainsKey(skill))
                    SendRoom(c.room, new skill_hide_s2c.Data(c.player.id, req.skillid, req.state, (uint)(int)m_seed["hideskills"][skill], 0.5f, req.state != 0 ? 0.5f : 1f));
                else if (req.state != 0)
                    SendRoom(c.room, new skill_speed_s2c.Data(c.player.id, req.skillid));
                else if (m_seed["speedeffects"].ContainsKey(skill))
                    SendRoom(c.room, new del_ballbuff_s2c.Data(0, (ushort)(int)m_seed["speedeffects"][skill], c.player.balls.ConvertAll(b => b.ballid)));
            }
            else if (msgId == firework_c2s.MSGID)
            {
                // Paid from the hall account's gold; a firework dearer than the gold is not set off.
                var req = (firework_c2s.Data)request;
                string id = req.fireworkid.ToString();
                if (!m_seed["fireworks"].ContainsKey(id)) return;
                int price = (int)m_seed["fireworks"][id];
                if (price > Hall.Gold) return;
                Hall.Gold -= price;
                SendRoom(c.room, new firework_s2c.Data(c.player.id, req.fireworkid, Hall.Gold));
            }
            else if (msgId == leave_room_c2s.MSGID)
            {
                SendRoom(c.room, new leave_room_s2c.Data(c.player.id));
                c.room.players.Remove(c.player);
                c.player.client = null;
                c.player = null;
                c.room = null;
            }
        }

        Room GetRoom(int id)
        {
            Room room;
            if (m_rooms.TryGetValue(id, out room)) return room;
            room = new Room { id = id, key = "room" + id, elements = ((create_element_s2c.Data)Message(m_seed["elements"])).elementdata };
            m_rooms[id] = room;
            foreach (JsonData bot in m_seed["bots"])
            {
                Player p = new Player { id = (ulong)(int)bot["playerid"], name = (string)bot["name"],
                    factionid = (ushort)(int)bot["factionid"], clothesid = (short)(int)bot["clothesid"], lifes = (short)(int)bot["lifes"] };
                foreach (JsonData s in bot["skins"]) p.skins.Add((int)s);
                foreach (JsonData b in bot["balls"]) p.balls.Add(new ball(room.nextId++, Float(b["posx"]), Float(b["posy"]), Float(b["weight"])));
                room.players.Add(p);
            }
            new Thread(() => Play(room)) { IsBackground = true }.Start();
            return room;
        }

        /// <summary>
        /// The client plays this player, and gets the whole room: its players and balls, and its map.
        /// </summary>
        void Bind(Client c, Room room, Player p)
        {
            c.room = room;
            c.player = p;
            p.client = c;
            var players = new List<room_player>();
            foreach (Player q in room.players)
                players.Add(new room_player(q.id, q.name, q.factionid, q.clothesid, new List<int>(q.skins), q.lifes, new List<ball>(q.balls)));
            Send(c, new join_room_s2c.Data(room.id, room.key, players));
            Send(c, new create_element_s2c.Data(new List<element_data>(room.elements)));
        }

        static float Float(JsonData value)
        {
            return value.IsDouble ? (float)(double)value : (int)value;
        }
    }
}
