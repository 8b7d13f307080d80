using UnityEngine;
using msg_class;

namespace LuaFramework {
    /// <summary>
    /// Scene component that owns the connections to the game's servers and builds the auth block
    /// of each request.
    /// </summary>
    public class NetworkManager : MonoBehaviour {
        private static NetworkManager m_instance;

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
        }

        public http_auth GetHttpAuth(ushort msgid) {
            return new http_auth(m_uAuthRoleID, m_strAuthKey);
        }
    }
}
