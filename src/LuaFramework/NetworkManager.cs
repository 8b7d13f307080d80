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
            heartBeat.AddReciveListener(m_httpClient.handle_heart_beat_s2c);
        }

        void OnDestroy() {
            IProtocol heartBeat;
            MessageManager.Instance().GetMsg(http_heart_beat_s2c.MSGID, out heartBeat);
            heartBeat.RemoveReciveListener(m_httpClient.handle_heart_beat_s2c);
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
    }
}
