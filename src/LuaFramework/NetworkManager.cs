using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using msg_class;

namespace LuaFramework {
    /// <summary>
    /// Scene component that owns the connections to the game's servers (the HTTP client of the hall)
    /// and builds the auth block of each request.
    /// </summary>
    public class NetworkManager : MonoBehaviour {
        private static NetworkManager m_instance;
        private HttpSocketClient m_httpClient;

        /// <summary>
        /// The role and session key that the auth block carries, set once the role has logged in.
        /// </summary>
        public ulong m_uAuthRoleID;
        public string m_strAuthKey = "";

        public static NetworkManager Instance() {
            return m_instance;
        }

        void Awake() {
            m_instance = this;
            m_httpClient = gameObject.AddComponent<HttpSocketClient>();
            IProtocol heartBeat;
            MessageManager.Instance().GetMsg(http_heart_beat_s2c.MSGID, out heartBeat);
            heartBeat.AddReceiveListener(m_httpClient.handle_heart_beat_s2c);
        }

        void OnDestroy() {
            DisConnectRoom();
            IProtocol heartBeat;
            MessageManager.Instance().GetMsg(http_heart_beat_s2c.MSGID, out heartBeat);
            heartBeat.RemoveReceiveListener(m_httpClient.handle_heart_beat_s2c);
        }

        public http_auth GetHttpAuth(ushort msgid) {
            return new http_auth(m_uAuthRoleID, m_strAuthKey);
        }

        /// <summary>
        /// Posts a request to the hall server; its reply reaches the handlers through DispatchHttpMsg.
        /// </summary>
        public void SendHttpMsg(ushort msgid, byte[] msgbin) {
            m_httpClient.WriteHttpMessageToErlang(AppConst.HttpUrl, msgid, msgbin);
        }

        public void DispatchHttpMsg() {
            m_httpClient.DispatchMsg();
        }

        public bool HttpTimeOut() {
            return m_httpClient.IsTimeOut();
        }

        public void SendHttpHeartBeat() {
            m_httpClient.send_heart_beat_c2s();
        }

        public void DisConnect(int reason) {
            m_httpClient.stop_heart_beat();
        }
    

        // ---- the room: a TCP connection whose bytes are framed and dispatched on the main thread ----

        public delegate void ConnectCallBack(bool bConnected);

        private TcpClient m_roomClient;
        private SocketBuffer m_roomBuffer;
        private ConnectCallBack m_roomConnectCallBack;
        private volatile int m_nRoomConnectResult;   // set by the connecting thread: 1 connected, -1 failed
        private ConcurrentQueue<byte[]> m_roomReceived = new ConcurrentQueue<byte[]>();

        public bool RoomConnected {
            get { return m_roomClient != null && m_roomClient.Connected; }
        }

        /// <summary>
        /// Connects to the room server in the background; the callback runs on the main thread.
        /// </summary>
        public void ConnectRoom(string ip, int port, ConnectCallBack callBack) {
            DisConnectRoom();
            m_roomBuffer = new SocketBuffer();
            m_roomReceived = new ConcurrentQueue<byte[]>();
            m_roomConnectCallBack = callBack;
            m_nRoomConnectResult = 0;
            ConcurrentQueue<byte[]> received = m_roomReceived;
            TcpClient client = new TcpClient();
            m_roomClient = client;
            client.BeginConnect(ip, port, (IAsyncResult ar) => {
                try {
                    client.EndConnect(ar);
                    new Thread(() => ReceiveRoom(client, received)) { IsBackground = true }.Start();
                    m_nRoomConnectResult = 1;
                }
                catch (Exception) {
                    m_nRoomConnectResult = -1;
                }
            }, null);
        }

        /// <summary>
        /// Runs on its own thread: hands what arrives to the main thread, until the connection closes.
        /// </summary>
        void ReceiveRoom(TcpClient client, ConcurrentQueue<byte[]> received) {
            byte[] bytes = new byte[4096];
            try {
                NetworkStream stream = client.GetStream();
                int nRead;
                while ((nRead = stream.Read(bytes, 0, bytes.Length)) > 0) {
                    byte[] chunk = new byte[nRead];
                    Array.Copy(bytes, chunk, nRead);
                    received.Enqueue(chunk);
                }
            }
            catch (Exception) {
            }
            // A dropped link is closed, so RoomConnected tells of it.
            client.Close();
        }

        /// <summary>
        /// Frames a message and sends it to the room server; nothing is sent while not connected.
        /// </summary>
        public void SendRoomMsg(byte[] msgbin) {
            if (!RoomConnected) {
                return;
            }
            byte[] packet = m_roomBuffer.EncodePacketHead(msgbin);
            try {
                m_roomClient.GetStream().Write(packet, 0, packet.Length);
            }
            catch (Exception) {
                Debug.LogWarning("room send error");
            }
        }

        public void DisConnectRoom() {
            if (m_roomClient != null) {
                m_roomClient.Close();
                m_roomClient = null;
            }
            m_roomConnectCallBack = null;
        }

        void Update() {
            if (m_nRoomConnectResult != 0) {
                bool bConnected = m_nRoomConnectResult > 0;
                m_nRoomConnectResult = 0;
                if (m_roomConnectCallBack != null) {
                    m_roomConnectCallBack(bConnected);
                }
            }
            byte[] chunk;
            while (m_roomReceived.TryDequeue(out chunk)) {
                m_roomBuffer.WriteBytes(chunk);
            }
            if (m_roomBuffer != null) {
                m_roomBuffer.Dispatch();
            }
        }
    }
}
