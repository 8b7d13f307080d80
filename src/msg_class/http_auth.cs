/*
 * Carries a ulong role id and a string key. The request Data classes embed it right after their
 * msgid, and their Unmarshal calls this Unmarshal to read the ulong and then the string from the
 * shared stream.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// Auth block that every HTTP request carries after its msgid: the role id, then the session key.
    /// </summary>
    public class http_auth : IMarshal {
        public ulong roleid;
        public string key;
        OctetsStream _os_ = new OctetsStream();
        public http_auth() {
            roleid = 0;
            key = "";
        }

        public http_auth(ulong roleid, string key) {
            this.roleid = roleid;
            this.key = key;
        }

        /// <summary>
        /// Field order here is the wire order; Unmarshal below must read roleid before key.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(roleid);
            os.Marshal(key);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            roleid = os.Unmarshal_ulong();
            key = os.Unmarshal_string();
            return os;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Role 5 with key k prints (5,k,), which also appears nested inside the request messages'
        /// ToString output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(roleid).Append(',');
            builder.Append(key).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
