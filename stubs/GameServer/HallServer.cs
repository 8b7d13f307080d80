// Stand-in for the game's hall server: an HTTP endpoint on 127.0.0.1 that takes posts of frames in
// the SocketBuffer format with the "qqkp" MD5 header, and answers each request with the reply
// message that the game's handler expects. Requests it has no handler for are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LuaFramework;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        delegate void Handler(object request, List<IMarshal> replies);

        readonly HttpListener m_listener = new HttpListener();
        readonly Dictionary<ushort, Type> m_protocols = new Dictionary<ushort, Type>();
        readonly Dictionary<ushort, Handler> m_handlers = new Dictionary<ushort, Handler>();

        /// <summary>
        /// The address that AppConst.HttpUrl is pointed at.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// The account's gold, which the room server spends on fireworks.
        /// </summary>
        public int Gold
        {
            get { lock (this) return m_dicItems[2]; }
            set { lock (this) m_dicItems[2] = value; }
        }

        public HallServer()
        {
            foreach (Type type in typeof(IProtocol).Assembly.GetTypes())
            {
                if (type.Namespace == "msg_class" && typeof(IProtocol).IsAssignableFrom(type))
                {
                    m_protocols[(ushort)type.GetField("MSGID").GetValue(null)] = type;
                }
            }
            On(http_heart_beat_c2s.MSGID, (request, replies) =>
                replies.Add(new http_heart_beat_s2c.Data((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())));
            On(role_join_game_c2s.MSGID, (request, replies) => { });
            InitTeam();
            InitShop();
            InitChat();
            InitLogin();
        }

        void On(ushort msgId, Handler handler)
        {
            m_handlers[msgId] = handler;
        }

        /// <summary>
        /// Listens on a free port of 127.0.0.1 and serves requests until Stop.
        /// </summary>
        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/web_post";
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            m_listener.Close();
        }

        async Task Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                int status;
                byte[] reply = Answer(body.ToArray(), context.Request.Headers["qqkp"], out status);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Answers every frame of a post with the frames of its replies; status 400 for a checksum
        /// that does not match, 501 for a message that has no handler here.
        /// </summary>
        byte[] Answer(byte[] post, string checksum, out int status)
        {
            status = 200;
            if (checksum != Util.md5(post))
            {
                status = 400;
                return new byte[0];
            }
            var replies = new List<IMarshal>();
            lock (this)
            {
                for (int at = 0; at + SocketBuffer.PACKET_HEAD_SIZE <= post.Length; )
                {
                    int frameLen = (post[at] << 8 | post[at + 1]) + 2;
                    byte[] body = new byte[frameLen - SocketBuffer.PACKET_HEAD_SIZE];
                    Array.Copy(post, at + SocketBuffer.PACKET_HEAD_SIZE, body, 0, body.Length);
                    at += frameLen;
                    ushort msgId = (ushort)(body[0] << 8 | body[1]);
                    Handler handler;
                    if (!m_handlers.TryGetValue(msgId, out handler))
                    {
                        status = 501;
                        return new byte[0];
                    }
                    var protocol = (IProtocol)Activator.CreateInstance(m_protocols[msgId]);
                    handler(protocol.Unmarshal(body), replies);
                }
            }
            var frames = new MemoryStream();
            var framer = new SocketBuffer();
            foreach (IMarshal reply in replies)
            {
                byte[] frame = framer.EncodePacketHead(reply.Marshal(new OctetsStream()).GetBytes());
                frames.Write(frame, 0, frame.Length);
            }
            return frames.ToArray();
        }
    }
}
